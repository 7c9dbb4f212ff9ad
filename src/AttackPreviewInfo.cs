/*
 * Shows a floating label above a battle target with the attack count times damage and the number
 * of units that attack would kill. Show hides the label when there are no attacks. Otherwise it
 * computes the kills, sizes the row from estimated text widths and places it at the target's
 * screen point. Awake caches the rects and canvas parts, then starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;


public class AttackPreviewInfo : MonoBehaviour
{
    public Image _damageSprite;
    public Text _damage;
    public Text _kills;

    public RectTransform _layout;

    public int _letterWidth = 20;
    public int _iconWidth = 34;
    public int _spacing = 10;

    RectTransform _killsRect;
    RectTransform _rect;
    Canvas _canvas;
    CanvasScaler _scaler;

    private void Awake()
    {
        _rect = GetComponent<RectTransform>();
        _killsRect = _kills.transform.parent.GetComponent<RectTransform>();
        _canvas = GetComponentInParent<Canvas>();
        _scaler = _canvas.GetComponent<CanvasScaler>();

        Hide();
    }

    public void Show(BattleUnitController target, int attacks, int damage, string attackType)
    {
        gameObject.SetActive(attacks > 0);
        if( attacks == 0 )
            return;
        _damageSprite.sprite = UnityHelper.LoadSprite("icons/other/attack_" + attackType);

        // Total lives across the stack: full lives for every unit but the front one, plus the
        // front one's current lives; e.g. 3 units, max 10, front at 4 gives 24.
        int remainingLives = Mathf.Max(0, target._stats._count - 1) * target.GetMaxLives() + target.GetLives();
        int remainingLivesAfter = remainingLives - damage * attacks;
        // Subtracts the surviving units, a ceiling of remaining lives over max lives; e.g. 24 -
        // 2x5 = 14 leaves (13/10)+1 = 2 survivors, so 3 - 2 = 1 is shown.
        int unitCountAfter = target._stats._count - (remainingLivesAfter > 0 ? (remainingLivesAfter - 1) / target.GetMaxLives() + 1 : 0);

        _damage.text = attacks + "x" + damage;
        _kills.text = unitCountAfter.ToString();

        _killsRect.gameObject.SetActive(unitCountAfter > 0);

        // The width is estimated as an icon plus a fixed width per character; e.g. "2x5" gives 34
        // + 3*20 = 94.
        int width = _iconWidth + _damage.text.Length * _letterWidth;
        if( unitCountAfter != 0 )
        {
            width += _spacing;
            _killsRect.anchoredPosition = new Vector2(width, 0);
            width += _iconWidth + _kills.text.Length * _letterWidth;
        }

        // Shifting the layout left by half the width centers the row on the anchor.
        _layout.anchoredPosition = new Vector2(-width * 0.5f, 0);

        // The label sits 1.5 world units above the target, converted to screen space.
        _rect.position = Camera.main.WorldToScreenPoint(target.transform.position + new Vector3(0, 1.5f, 0));
		_rect.sizeDelta = new Vector2(width + 50, _rect.sizeDelta.y);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
