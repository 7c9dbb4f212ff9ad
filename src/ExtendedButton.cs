/*
 * A button that, when marked full-version-only, shows a hint instead of clicking outside the full
 * version. Otherwise it ignores clicks that come within 0.2 seconds of the last accepted one, and
 * plays its track when interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ExtendedButton : Button
{
    public bool _requireFullVersion = false;
    public AudioManager.Track _track = AudioManager.Track.None;

    float _clickInterval = 0.2f;
    float _lastClickTime = 0;

    public override void OnPointerClick(PointerEventData eventData)
    {
        if(_requireFullVersion && GameConfiguration._gameVersion != GameVersion.Full)
        {
            var pos = Modal.HintableItem.GetPositionOnCanvas(transform, new Vector2(0.5f, 0.5f));
            Modals.Open(Modal.SimpleHint.Create("Not available in demo version.", pos, 1f));
            return;
        }

        // E.g. with the last click at 5.0, further clicks are ignored until 5.2.
        if(_lastClickTime + _clickInterval > Time.time)
            return;

        if(interactable)
            AudioManager.Play(_track);
        base.OnPointerClick(eventData);
        _lastClickTime = Time.time;
    }
}
