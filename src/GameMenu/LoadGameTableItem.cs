using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace GameMenu
{
/// <summary>
/// A row of the saved games tables: the slot's name and the time of its file, if any.
/// </summary>
public class LoadGameTableItem : MonoBehaviour
{
    public Text _text;

    string _file;

    public void SetFile(string slot, string file)
    {
        _file = file;
        _text.text = slot + ": " + (file == null ? "empty" : File.GetLastWriteTime(file).ToString("g"));
    }

    public bool IsEmpty()
    {
        return _file == null;
    }

    public string GetTextFile()
    {
        return File.ReadAllText(_file);
    }
}
}
