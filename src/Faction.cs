/*
 * Wraps a faction kind, built from an enum value or a case-insensitive name, and derives from it
 * lower-case and title names, a spell circle and a list of town names.
 */
using System.Collections.Generic;

public class Faction {

    public enum Enum { NEUTRAL, HUMANS, ELVES, ORCS, UNDEAD};

    private Enum _type;
    /// <summary>
    /// The private constructor leaves _type at its default, NEUTRAL.
    /// </summary>
    private Faction() { }
    /// <summary>
    /// Any name other than the four listed, null included, gives NEUTRAL; "Orcs" and "ORCS" both
    /// give ORCS.
    /// </summary>
    public Faction(string faction) {

        if (string.Equals(faction, "humans", System.StringComparison.OrdinalIgnoreCase)) {
            _type = Enum.HUMANS;
        } else if (string.Equals(faction, "elves", System.StringComparison.OrdinalIgnoreCase)) {
            _type = Enum.ELVES;
        } else if (string.Equals(faction, "orcs", System.StringComparison.OrdinalIgnoreCase)) {
            _type = Enum.ORCS; 
        } else if (string.Equals(faction, "undead", System.StringComparison.OrdinalIgnoreCase)) {
            _type = Enum.UNDEAD; 
        } else {
            _type = Enum.NEUTRAL;
        }
    }

    public Faction(Enum type) {
        _type = type;
    }

    public Enum Get() {
        
        return _type;
    }

    public string GetName() {

        // ELVES becomes "elves", matching the names the string constructor accepts.
        return _type.ToString().ToLower();
    }

    // Used only by UI..
    public string GetTitle()
    {
        return UnityHelper.MakeUpperFirstChar(_type.ToString().ToLower());
    }

    public MagicAbility.Circle GetSpellCircle() {

        if (_type == Enum.UNDEAD) {

            return MagicAbility.Circle.Dark;
        }

        if (_type == Enum.ELVES) {

            return MagicAbility.Circle.Light;
        }

        // Humans, orcs and neutral all fall through to Magic.
        return MagicAbility.Circle.Magic;
    }

    /// <summary>
    /// A new list is built on each call, so callers may change it; humans, orcs and neutral get an
    /// empty list.
    /// </summary>
    public static List<string> GetTownNames(Enum type) {

        if (type == Enum.UNDEAD) {

            var names = new List<string>();
            names.Add("Necropolis");
            names.Add("Cursepost");
            names.Add("Grimyard");
            names.Add("Crowshire");
            names.Add("Scorchhollow");

            return names;
        }
        else if(type == Enum.ELVES) {

            var names = new List<string>();
            names.Add("Sunpeak");
            names.Add("Timberdale");
            names.Add("Southwood");
            names.Add("Bearshire");
            names.Add("Greenshore");

            return names;            
        }

        return new List<string>();        
    }
}
