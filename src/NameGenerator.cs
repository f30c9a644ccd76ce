/*
 * Builds a random 8-character code in the pattern uppercase letter, digit, lowercase letter,
 * digit, lowercase letter, '-', digit, digit, such as "K3b7q-42".
 */
using UnityEngine;

public class NameGenerator
{
    public static string GetName()
    {
        // The leading "" makes + build a string; adding two chars would sum their codes as
        // integers instead.
        return "" +
            GetMayus() +
            GetNumber() +
            GetMinus() +
            GetNumber() +
            GetMinus() +
            '-' +
            GetNumber() +
            GetNumber();
    }

    /// <summary>
    /// Random.Range with ints excludes the top value, so 97–122 gives 'a' to 'z'.
    /// </summary>
    public static char GetMinus()
    {
        return (char)UnityEngine.Random.Range(97, 123);
    }

    public static char GetMayus()
    {
        return (char)UnityEngine.Random.Range(65, 91);
    }

    public static char GetNumber()
    {
        return (char)UnityEngine.Random.Range(48, 58);
    }
}
