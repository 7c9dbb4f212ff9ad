/*
 * A second select on the already-selected row loads that save: its text is parsed as XML and the
 * root is handed to a loading window. A first select goes to the base table, and empty rows ignore
 * the second select.
 */
using UnityEngine;
using System.Xml;

namespace GameMenu
{
public class LoadGameTable : SavedGamesTable
{
    public GameMenuController _menu;
    
    protected override void OnItemSelect(Transform selection)
    {
        if(_selection == selection)
        {
            var item = selection.GetComponent<LoadGameTableItem>();
            if(item.IsEmpty())
                return;

            var doc = new XmlDocument();
            doc.LoadXml(item.GetTextFile());
            var root = doc.DocumentElement;

            var window = LoadingSceneWindow.Create(root);
            Modals.Open(window);
        }
        else
            base.OnItemSelect(selection);
    }
}
}
