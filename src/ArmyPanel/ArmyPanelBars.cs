/*
 * Three UI bars share one base class. The base class caches an Animator and a fill Image in Awake,
 * fires Show or Hide triggers and tracks visibility. While visible, the split bar maps its
 * slider's position onto the fill each frame. The unit bar fills in proportion to its unit's
 * remaining moves, scaled by a public ratio. Awake must run before Show, Hide or Update, since
 * they use the cached components.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ArmyPanel
{

public class SplitBar : Bar
{
    public Slider _slider;

    float _margin = 55;
    float _range = 190;
    public void SetCount(int count)
    {
        // The slider runs from 1 to the full count and starts at the maximum; e.g. count 5 gives a
        // range of 1..5 at value 5.
        _slider.minValue = 1;
        _slider.maxValue = count;
        _slider.value = count;
    }

    public int GetCount()
    {
        return (int)_slider.value;
    }

    void Update()
    {
        if( ! _isVisible)
            return;

        // When count is 1, min equals max and the fill is empty, as the slider's own position is.
        float ratio = _slider.maxValue > _slider.minValue ? (_slider.value - _slider.minValue) / (_slider.maxValue - _slider.minValue) : 0;
        _image.fillAmount = ratio;
    }
}


public class Bar : MonoBehaviour
{
    protected Animator _animator;
    protected Image _image;
    protected bool _isVisible = false;

    public bool IsVisible()
    {
        return _isVisible;
    }

    public void Awake()
    {
        _animator = GetComponent<Animator>();
        // The fill must be a child named "fill" under the first child; if Find returns null, the
        // GetComponent call throws.
        _image = transform.GetChild(0).Find("fill").GetComponent<Image>();
    }

    public virtual void Show()
    {
        _animator.SetTrigger("Show");
        // Resetting the opposite trigger keeps a pending Hide from firing right after Show.
        _animator.ResetTrigger("Hide");
        _isVisible = true;
    }

    public void Hide()
    {
        _animator.SetTrigger("Hide");
        _animator.ResetTrigger("Show");
        _isVisible = false;
    }
}

public class UnitBar : Bar
{
    UnitStats _unit;
    public float _fillRatio;

    public void SetUnit(UnitStats unit)
    {
        _unit = unit;
    }

    public UnitStats GetUnit()
    {
        return _unit;
    }

    public override void Show()
    {
        // Without a unit the bar is not shown and _isVisible stays false.
        if(_unit == null)
            return;
        base.Show();
    }

    public void Update ()
    {
        if(_unit == null)
            return;
        // The float cast avoids integer division; e.g. 3 of 6 moves with _fillRatio 0.8 gives a
        // fill of 0.4.
        float ratio = (float)_unit.GetMoves() / _unit.GetMaxMoves();
        _image.fillAmount = _fillRatio * ratio;
    }
}

}
