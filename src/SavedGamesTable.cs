using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saved games by slot: row i is child i, made on first use. A tap on a row reaches OnItemSelect.
/// </summary>
public class SavedGamesTable : MonoBehaviour
{
	protected Transform _selection;

	/// <summary>
	/// Hides every row and forgets the selection.
	/// </summary>
	public void Reset()
	{
		Select(null);

		foreach(Transform row in transform)
			row.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows row index with the file; without a file the row shows only if showEmpty.
	/// </summary>
	public void AddItem(int index, string file, bool showEmpty = false)
	{
		while(transform.childCount <= index)
		{
			Transform row = UnityHelper.CreatePrefab("gui/gameMenu/savedGameItemPrefab", transform).transform;
			row.name = "slot" + row.GetSiblingIndex();
			row.GetComponent<Button>().onClick.AddListener(() => OnItemSelect(row));
			row.gameObject.SetActive(false);
		}

		var item = transform.GetChild(index).GetComponent<GameMenu.LoadGameTableItem>();
		item.SetFile(index == 0 ? "Autosave" : "Slot " + index, file);
		item.gameObject.SetActive(file != null || showEmpty);
	}

	/// <summary>
	/// Highlights the row; subclasses act on a second select of the same row.
	/// </summary>
	protected virtual void OnItemSelect(Transform selection)
	{
		Select(selection);
	}

	void Select(Transform selection)
	{
		if(_selection)
			_selection.GetComponent<Image>().color = Color.white;

		_selection = selection;

		if(_selection)
			_selection.GetComponent<Image>().color = new Color(1, 0.9f, 0.4f, 1);
	}
};
