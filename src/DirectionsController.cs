/*
 * While shown, points a direction cursor each frame at the current human player's hero army, or at
 * nothing if there is none. On a non-human turn the cursor keeps its last target.
 */
using UnityEngine;

public class DirectionsController : MonoBehaviour
{
    GameUIController _ui;
    bool _isVisible = false;

    public DirectionCursor _cursor;

    public void Awake()
    {
        // The parent object must carry the GameUIController.
        _ui = transform.parent.GetComponent<GameUIController>();
    }

    public void Show()
    {
        _isVisible = true;
    }

    public void Hide()
    {
        _isVisible = false;
        _cursor.SetTarget(null);
    }

    public void Update()
    {
        if( ! _isVisible)
            return;

        var player = _ui.CurrentPlayer();
        if( ! player.IsHuman())
            return;

        var army = player.GetHeroArmy();

        _cursor.SetTarget(army != null ? army.transform : null);
    }
}
