using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A human player keeps its events, hidden, until its next turn.
/// </summary>
public class HumanPlayer : PlayerController {
	private List<ModalWindow> _events = new List<ModalWindow>();

	public void AddEvent(ModalWindow window) {
		window.gameObject.SetActive(false);
		window.transform.SetParent(transform);
		_events.Add(window);
	}

	/// <summary>
	/// Hands the queued windows over, shown again and ready for Modals.Open, and empties the
	/// queue.
	/// </summary>
	public List<ModalWindow> TakeEvents() {
		var events = _events;
		_events = new List<ModalWindow>();

		foreach (var window in events) {
			window.gameObject.SetActive(true);
		}

		return events;
	}

	public override void AddNews(string text, PlayerController from, Transform target) {
		AddEvent(EventWindow.Create("News", text, true));
	}
}
