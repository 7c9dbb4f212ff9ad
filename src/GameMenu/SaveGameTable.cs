/*
 * Selecting the already-selected row saves into the slot given by the row's sibling index; other
 * selections go to the base table.
 */
using UnityEngine;
namespace GameMenu
{
public class SaveGameTable : SavedGamesTable
{
    public GameMenuController _menu;

    protected override void OnItemSelect(Transform selection)
    {
        if(_selection == selection)
        {
            _menu.SaveGame(selection.GetSiblingIndex());
        }
        else
            base.OnItemSelect(selection);
    }
}
}
