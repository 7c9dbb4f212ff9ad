/*
 * An in-game menu that hides the world UI and blurs the camera while open, switching between a
 * main view and a load or save table. ShowSavedGamesView fills the table from .dat files in a
 * per-game-type folder. For loading it adds an autosave row at index 0; slots 1 to 4 follow,
 * matched by name prefix. Saving to an occupied slot asks for confirmation, then deletes every
 * matching file before writing. Close destroys the blur that Open created, so Open must come
 * first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameMenuController : MonoBehaviour, IPointerClickHandler {
    public WorldUIController _ui;

    public Transform _mainView;
    public Transform _savedGamesView;
    public SavedGamesTable _loadTable;
    public SavedGamesTable _saveTable;

    PostFX.Effect _blurEffect;

	void SaveGame(string folder, string fileName)
	{
        // The folder already ends with "/"; e.g. slot 2 gives folder + "slot2.dat".
        string filePath = folder + fileName + ".dat";
		_ui._game.SaveGame(filePath);

        Close();
        Modals.Open(EventWindow.Create("Game saved", "Game has been succesfully saved.", true));
	}

    public void SaveGame(int index)
    {
        string folder = Application.persistentDataPath + "/" + GameConfiguration._gameType + "/";
        string fileName = "slot" + index;

        // The wildcard matches any .dat name starting with slotN, so all such files are deleted
        // before a replace.
        var files = System.IO.Directory.GetFiles(folder, fileName + "*.dat");

        if( files.Length > 0 )
        {
            Modals.Open(YesNoWindow.Create("Do you really want to replace saved game at slot " + index + "?", ()=> {
                foreach(var file in files)
                    System.IO.File.Delete(file);
                SaveGame(folder, fileName);
            }, null, "Okay"));
        }
        else
            SaveGame(folder, fileName);
    }

    public void ShowSavedGamesView(bool loadGame)
    {
        _mainView.gameObject.SetActive(false);
        _savedGamesView.gameObject.SetActive(true);
        _loadTable.gameObject.SetActive(loadGame);
        _saveTable.gameObject.SetActive(!loadGame);

        SavedGamesTable table = loadGame ? _loadTable : _saveTable;
        table.Reset();

        string folder = Application.persistentDataPath + "/" + GameConfiguration._gameType;
        UnityHelper.PrepareFolder(folder);

        if( loadGame )
        {
            var files = System.IO.Directory.GetFiles(folder, "autosave.dat");
            table.AddItem(0, files.Length > 0 ? files[0] : null);
        }

        for(int i = 1; i <= 4; i++)
        {
            string fileMask = "slot" + i + "*.dat";
            var files = System.IO.Directory.GetFiles(folder, fileMask);
            // Only the first file found for each slot is listed.
            table.AddItem(i, files.Length > 0 ? files[0] : null, true);
        }
    }

    public void ShowSaveView()
    {
        ShowSavedGamesView(false);
    }

    public void ShowLoadView()
    {
        ShowSavedGamesView(true);
    }

    public void ShowMenu()
    {
        // The menu opens only on a human player's turn.
        if( ! _ui.CurrentPlayer().IsHuman())
            return;
        _mainView.gameObject.SetActive(true);
        _savedGamesView.gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    public void Open()
    {
        _ui.HideUserInterface();
        _ui.SelectUnit(null);
        ShowMenu();
        _blurEffect = CameraController.GetCamera().AddEffect<PostFX.BlurEffect>();
    }

    public void Close()
    {
        _ui.ShowUserInterface();
        _blurEffect.Destroy();
        gameObject.SetActive(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click that reaches the menu object itself closes the menu.
        Close();
    }

    public void QuitGame()
    {
        Modals.Open(YesNoWindow.Create("Do you really want to quit game?", ()=> {EventController.OnGameEnd();}, null, "Quit game"));
    }
}
