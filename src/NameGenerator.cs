using UnityEngine;

public class NameGenerator
{
    public static string GetName()
    {
        string nameString = string.Empty;
        nameString +=
            GetMayus() + string.Empty +
            GetNumber() + string.Empty +
            GetMinus() + string.Empty +
            GetNumber() + string.Empty +
            GetMinus() + string.Empty +
            '-' + string.Empty +
            GetNumber() + string.Empty +
            GetNumber();

        return nameString;
    }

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
