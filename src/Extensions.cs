/*
 * Extension helpers for stepping through enum values, parsing strings into enums and writing
 * integers as Roman numerals.
 */
using System;
using UnityEngine;

public static class Extensions
{
    public static T Next<T>(this T src) where T : struct
    {
        if (!typeof(T).IsEnum) throw new ArgumentException(String.Format
            ("Argumnent {0} is not an Enum", typeof(T).FullName));

        T[] Arr = (T[])Enum.GetValues(src.GetType());
        // Values come in declaration order; a value not found gives index -1, so j is 0 and the
        // first value is returned, and the last value wraps round to the first.
        int j = Array.IndexOf<T>(Arr, src) + 1;
        return (Arr.Length==j) ? Arr[0] : Arr[j];            
    }

    public static bool HasNext<T>(this T src) where T : struct
    {
        if (!typeof(T).IsEnum) throw new ArgumentException(String.Format
            ("Argumnent {0} is not an Enum", typeof(T).FullName));

        T[] Arr = (T[])Enum.GetValues(src.GetType());
        int j = Array.IndexOf<T>(Arr, src) + 1;
        return !(Arr.Length == j);
    }

    public static T ToEnum<T>(this string value, bool ignoreCase = true)
    {
        // Enum.Parse throws when the string names no member of T.
        return (T)Enum.Parse(typeof(T), value, ignoreCase);
    }

    /// <summary>
    /// Roman numeral of a positive number; an empty string for zero or less.
    /// </summary>
    public static string ToRoman(this int number)
    {
        int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        var result = "";

        // Greedy from the largest value: 1994 takes M (994 left), CM (94), XC (4), IV (0), giving
        // MCMXCIV.
        for (int i = 0; i < values.Length; i++)
        {
            while (number >= values[i])
            {
                result += numerals[i];
                number -= values[i];
            }
        }
        return result;
    }
}
