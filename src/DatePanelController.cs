/*
 * Shows a round number as the date and a weekday name that cycles every seven rounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DatePanelController : MonoBehaviour
{
    public Text _day;
    public Text _date;

    public enum EDays
    {
        Sun,
        Mon,
        Tue,
        Wed,
        Thu,
        Fri,
        Sat
    }

    public void SetRound(int round)
    {
        // Round 0 maps to Sun; e.g. round 9 gives 9 % 7 = 2, which is Tue.
        _day.text = ((EDays)(round % 7)).ToString();
        _date.text = round.ToString();
    }
}
