/*
 * Handles player input on the hex map. It tracks the current player, the selected unit, the
 * selected ability and the ability target, plus a stack of running actions. Update drives only the
 * top action and pops it once finished, and Click ignores input while any action remains. A click
 * goes from OnClick to SelectTargetField, then to Click, which fires the ability on a confirmed
 * target, offers a new target to the ability, or selects units through ClickOther. Selection
 * cascades: a new unit resets the ability, and a new ability clears the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public interface UIController {
	void SetPlayer(PlayerController player);
	PlayerController CurrentPlayer();
	MovingUnitController SelectedUnit();
	HexagonController GetAbilityTarget();
	int GetRound();
	IAction CurrentAction();
	bool IsActionInProgress();

	void NewRound();
	void NewTurn(PlayerController playing);
	PlayerController NextPlayer();
	PlayerController FirstPlayer();

	void EndTurn();
	void ShowUserInterface();
	void HideUserInterface();
	void OnClick(UnityEngine.EventSystems.PointerEventData eventData);
	void OnClickLong(Vector3 position);
	void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData);
	void OnDrag(UnityEngine.EventSystems.PointerEventData eventData);
	void OnKeyPressed(KeyCode key);
	void OnRotation(float value);
	void OnZoom(float value);
}


public class GameUIController : MonoBehaviour, UIController, IResolutionHandler {
	public int _roundNumber = 1;
	protected PlayerController _currentPlayer;
	protected MovingUnitController _selectedUnit;
	protected Ability _selectedAbility;
	protected HexagonController _selectedAbilityTarget;
	private TargetCursor _targetCursor;
	public PathController _pathController;
	public MapController _playground;
	public CameraController _camera;
	public GameController _game;

	public List<ButtonController> _userButtons = new List<ButtonController>();

	/// <summary>
	/// The top entry is the running action; pushing another suspends the one below, because Update
	/// and ActionFinished only touch the top.
	/// </summary>
	protected Stack<ActionContext> _actions = new Stack<ActionContext>();

	public delegate void ActionHandler(ActionState state);
	public delegate void EventHandler();

	public PlayerController CurrentPlayer() { return _currentPlayer; }
	public MovingUnitController SelectedUnit() { return _selectedUnit; }
	public HexagonController GetAbilityTarget() { return _selectedAbilityTarget; }
	public int GetRound() { return _roundNumber; }	

	public void SetPlayer(PlayerController player) {
		_currentPlayer = player;
	}

	protected ActionContext CurrentActionContext() {
        return (_actions.Count > 0) ? _actions.Peek() :  null;
	}

	public IAction CurrentAction() {
        return (_actions.Count > 0) ? _actions.Peek().action : null;
    }

	/// <summary>
	/// Pops before calling Finish, so a finish callback that starts a new action pushes it onto
	/// what remains. Callers reach this only with a non-empty stack, since Pop throws on an empty
	/// one.
	/// </summary>
	protected virtual void ActionFinished(ActionState state) {
		var context = _actions.Pop();

		if (context != null) {
			context.Finish(state);
		}
	}
		
	/// <summary>
	/// The action is pushed before StartAction so it is already current while it starts. The top is
	/// read again afterwards because StartAction may push another action, and an action that is
	/// done at this point is finished at once rather than on the next Update.
	/// </summary>
	public void SetAction(IAction action, ActionHandler onFinished = null) {
		if (action == null) {
			return;
		}

		var context = new ActionContext(action, onFinished);
		
		_actions.Push(context);

		action.StartAction();
		var current = CurrentAction();
		
		if (current != null && current.IsFinished()) {
			ActionFinished(current.GetState());
		}
	}
	
	/// <summary>
	/// Stops pending actions from the top down without running their finish callbacks, then empties
	/// the stack.
	/// </summary>
	public void StopAction() {
		foreach(ActionContext context in _actions) {
			context.Stop();
		}
		_actions.Clear();
	}

	public bool IsActionInProgress() {
		return _actions.Count > 0;
	}

	/// <summary>
	/// The top is read again after UpdateAction because the update can push a nested action; at
	/// most one action is finished per call.
	/// </summary>
	public virtual void Update() {
		var action = CurrentAction();
		
		if (action != null) {			
			action.UpdateAction();
		}

		action = CurrentAction();

		if (action != null && action.IsFinished()) {
			ActionFinished(action.GetState());
		}
	}

	public virtual void Activate() {
		gameObject.SetActive(true);
		_playground.gameObject.SetActive(true);
	}

	public virtual void Deactivate() {
		gameObject.SetActive(false);
		_playground.gameObject.SetActive(false);
	}

	public virtual void ShowUserInterface() {
		foreach (var button in _userButtons) {
			button.Show();
		}
	}

	public virtual void HideUserInterface(){			
		foreach (var button in _userButtons) {
			button.Hide();
		}
	}

	protected void MoveCamera(GameObjectController goc) {
		if (_camera != null && goc != null) {
			_camera.Move(goc.transform.position);
		}
	}
		
	public GameObject Select(Vector3 mousePosition) {
		var worldPos = MapController.GetWorldPosition(_camera._mainCamera, mousePosition);
		var selection = _playground.GetHexagonObject(worldPos);
		
		var model =  (selection)
			? selection.GetComponent<HexagonController>().OccupiedBy
			: null;
		
		return (model)
			? model.gameObject
			: selection;
	}

	public virtual void NewRound() {
		_roundNumber++;
	}
	
	public virtual void NewTurn(PlayerController playing) {
	}

	public virtual PlayerController NextPlayer() {
		return _game.NextPlayer(_currentPlayer);
	}

	public virtual PlayerController FirstPlayer() {
		return _game.FirstPlayer(false);
	}

	/// <summary>
	/// SetPlayer runs before NewTurn so overrides see the new player, and Cancel runs last to drop
	/// the previous player's selection. For example, when NextPlayer returns the same player as
	/// FirstPlayer, the round goes from 1 to 2 before that turn.
	/// </summary>
	public virtual void EndTurn() {
		var playing = NextPlayer();

		if (playing == FirstPlayer()) {
			NewRound();
		}
		
		SetPlayer(playing);
		NewTurn(playing);

		Cancel();	
	}

	/// <summary>
	/// SelectAbility(null) may first fall back to the unit's main attack, but SelectUnit(null) then
	/// clears the unit and resets the ability again, this time to null.
	/// </summary>
	public void Cancel() {
		SelectAbility(null);
		SelectUnit(null);
		SelectAbilityTarget(null);
	}

	public void CancelAbility() {
		SelectAbility(null);
	}

	/// <summary>
	/// True only for a living unit owned by the current player, and then only for human players
	/// unless debug mode is on.
	/// </summary>
	protected bool CanSelectUnitActions() {
		if (!_selectedUnit
			|| _selectedUnit.IsDead() 
			|| _selectedUnit.GetOwner() != _currentPlayer
		) {
			return false;
		}

		if (_game._debugMode) {
			return true;
		}
		
		return _currentPlayer.Type() == PlayerController.PlayerType.Human;
	}

	/// <summary>
	/// Selecting the same unit again, null included, returns early and keeps the ability. An object
	/// without MovingUnitController clears the selection, and a new unit gets Cancel before the
	/// ability resets.
	/// </summary>
	public virtual void SelectUnit(GameObject selection, bool moveCamera = false) {
		var unit = (selection)? selection.GetComponent<MovingUnitController>() : null;

		if (_selectedUnit == unit) {
			return;
		}

		_selectedUnit = unit;

		if (_selectedUnit) {
			_selectedUnit.Cancel();
		}

		SelectAbility(null);
	}

	public void OnSelectAbility(Ability ability, GameObject unit) {
		SelectUnit(unit);
		SelectAbility(ability);
	}

	/// <summary>
	/// Passing the already selected non-null ability does nothing. Null means the default: the
	/// selected unit's main attack when CanSelectUnitActions allows it, otherwise nothing. The
	/// target is cleared in every other case.
	/// </summary>
	protected virtual void SelectAbility(Ability ability) {
		if (_selectedAbility != null && _selectedAbility == ability) {
			return;
		}

		_selectedAbility = ability;

		if (_selectedAbility == null && CanSelectUnitActions()) {
			_selectedAbility = _selectedUnit.MainAttackAbility;
		}	

		SelectAbilityTarget(null);
	}

	/// <summary>
	/// The old cursor is always destroyed, and a new one is made only for a non-null target while
	/// the ability is a MagicAbility.
	/// </summary>
	public virtual void SelectAbilityTarget(HexagonController target) {
		if (_targetCursor) {
			_targetCursor.Destroy();
		}

		_selectedAbilityTarget = target;
		var spell = _selectedAbility as MagicAbility;

		if (_selectedAbilityTarget && spell != null) {	
			_targetCursor = TargetCursor.Create(_selectedAbilityTarget, _selectedAbilityTarget.transform);
		}	
	}	

	public virtual void HighlightNothing() {
		_pathController.HidePath();
		_playground.HighlightHexes(null, 0);
		_playground.HighlightRange(null, 0);
	}

	private void UpdatePlayerHighlight() {
		if (_selectedAbility != null) {
			_selectedAbility.Highlight(this);
		} else {
			HighlightNothing ();
		}
	}

	/// <summary>
	/// Unity can call OnGUI several times per frame, so the highlight is recomputed on each call.
	/// </summary>
	public virtual void OnGUI() {
		if (_currentPlayer != null) {
			UpdatePlayerHighlight();
		}
	}

	protected virtual void ClickSelectedUnit(HexagonController hex) {
		SelectUnit(null);
	}

	protected virtual void ClickEnemyUnit(GameObjectController gOC) {
	}

	/// <summary>
	/// Returns true when a unit on the hex handled the click: the selected unit, one of the
	/// player's own units, or an enemy while no ability is selected. An empty hex, or an enemy
	/// clicked with an ability selected, returns false.
	/// </summary>
	protected virtual bool ClickOther(HexagonController hex) {		
		var model =  (hex.OccupiedBy)
			? hex.OccupiedBy.GetComponent<ModelObjectController>()
			: null;

		if (model != null) {
			if (_selectedUnit == model) {
				ClickSelectedUnit(hex);
			} else if (model.GetOwner() == _currentPlayer) {
				SelectUnit(model.gameObject);
			} else {
				if (_selectedAbility != null) {
					return false;
				}

				ClickEnemyUnit(model);
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Using an ability takes two clicks on one hex. If SelectTarget returns Success on the first
	/// click, the hex becomes the target. The second click calls DoAction there, resets the ability
	/// if DoAction returns CanDeselect, and clears the target either way. CanDeselect from
	/// SelectTarget falls back to unit selection, and None marks the hex wrong and squeezes its
	/// environment objects, if it has any.
	/// </summary>
	protected virtual void Click(HexagonController hex) {	
		if (IsActionInProgress()) {
			return;
		}

		if (_selectedAbility != null && _selectedAbilityTarget == hex) {
			if (_selectedAbility.DoAction(hex.gameObject, this) == AbilityReturn.CanDeselect) {
				SelectAbility(null);
			}
			SelectAbilityTarget(null);
		} else if (_selectedAbility != null) {			
			var result = _selectedAbility.SelectTarget(hex.gameObject, this);

			if (result == AbilityReturn.Success) {
				SelectAbilityTarget(hex);
			} else if (result == AbilityReturn.CanDeselect) {
				ClickOther (hex);
			} else if (result == AbilityReturn.None) {
				WrongCursor.Create(hex);
				if (hex.GetEnvironment().childCount > 0) {
					var environment = hex.GetEnvironment().gameObject;
					FX.IntervalEffect.Create<FX.SqueezeEffect>(environment);
				}
			}
		} else {
			ClickOther (hex);
		}
	}

	/// <summary>
	/// Puts MainTarget hits first, farthest first among them, and sorts hits that share any other
	/// tag nearest first. For example, Target at 5, MainTarget at 3 and MainTarget at 10 sort as
	/// MainTarget 10, MainTarget 3, Target 5.
	/// </summary>
	private class RayHitsComparer : IComparer<RaycastHit> {
	    public int Compare(RaycastHit h1, RaycastHit h2) {
			var o1 = h1.collider.gameObject;
			var o2 = h2.collider.gameObject;
			var o1t = o1.tag;
			var o2t = o2.tag;

			if (o1t == o2t) {
				return h1.distance.CompareTo(h2.distance) * (o1t == "MainTarget" ? -1 : 1);
			} else if (o1t == "MainTarget") {
				return -1;
			}
			
			return 1;
		}
	}

	/// <summary>
	/// The hex under the pointer is found first as a fallback. The first Target or MainTarget hit
	/// in sorted order wins if its controller, found on the collider's object or its parent, yields
	/// a field through GetNearestMeOrProxy at the hit point.
	/// </summary>
	private HexagonController SelectTargetField(Vector3 position) {
		GameObject target = null;
      	Vector3 worldPos = MapController.GetWorldPosition(_camera._mainCamera, position);
		var hex = _playground.GetHex(worldPos);

        var ray = _camera._mainCamera.ScreenPointToRay(position);
        var hits = Physics.RaycastAll(ray);
		var comparer = new RayHitsComparer();
		Array.Sort(hits, comparer);

		foreach(var hit in hits) {
			if (hit.collider.gameObject.tag == "Target" || hit.collider.gameObject.tag == "MainTarget") {
				var hitObject = hit.collider.gameObject;
            	var onObj = hitObject.transform.GetComponent<GameObjectController>();

				if (!onObj) {
					onObj = hitObject.transform.parent.GetComponent<GameObjectController>();
				}

				if (onObj) {
					onObj = onObj.GetNearestMeOrProxy(hit.point);
					target = onObj.GetField();
				}

				if (target != null) {
					break;
				}
			}
		}

		if (target == null && hex != null) {
			target = hex.gameObject;
		}
		
		return (target != null) ? target.GetComponent<HexagonController>() : null;        
	}

	/// <summary>
	/// Ignored without a player, for a non-human player unless debug mode is on, and when no field
	/// is found.
	/// </summary>
	public void OnClick(UnityEngine.EventSystems.PointerEventData eventData) {	
		if (_currentPlayer == null || (!_currentPlayer.IsHuman() && !_game._debugMode)) {
			return;
		}

		var hex = SelectTargetField(eventData.position);
		
		if (hex == null) {
			return;
		}

		Click(hex);
	}

	protected virtual void ClickLong(GameObjectController gOC) {
		var place = gOC.GetComponent<PlaceInfo>();
		
		if (place) {
			Modals.Open(PlaceWindow.Create(place));
		}
	}
	
	public void OnClickLong(Vector3 position) {
		var hex = SelectTargetField(position);
		
		if (hex == null) {
			return;
		}

		var gOC = hex._occupiedBy;
		
		if (gOC == null) {
			gOC = hex.BasedBy;
			
			if (gOC == null) {
				return;
			}
		}

		ClickLong(gOC);
	}

	public void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData) {
		_camera.OnBeginDrag(eventData.position);
	}

	public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData) {
		_camera.OnDrag(eventData);
	}

    public void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData) {		
	}

	public void OnKeyPressed(KeyCode key) {	
	}

	public virtual void OnRotation(float value) {
		_camera.Rotate(value);
	}

	public virtual void OnZoom(float value) {
		_camera.Zoom(value);
	}

	public virtual void OnChangeResolution(Vector2 resolution) {	
		GetComponent<RectTransform>().sizeDelta = resolution;
	}

	/// <summary>
	/// Pairs an action with its optional finish callback. Finish stops the action before passing
	/// the final state to the callback, while Stop alone skips the callback.
	/// </summary>
	protected class ActionContext  {
		public IAction action;
		public ActionHandler onFinished;

		public ActionContext(IAction action, ActionHandler onFinished = null) {
			this.action = action;
			this.onFinished = onFinished;
		}

		public void Clear() {
			action = null;
			onFinished = null;		
		}

		public void Stop() {
			if (action != null) {
				action.StopAction();
			}
		}

		public void Finish(ActionState state) {
			Stop();

			if (onFinished != null) {
				onFinished(state);
			}
		}
	}
}
