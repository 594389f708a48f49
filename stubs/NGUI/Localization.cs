// Stand-in for NGUI's Localization: the game ships no localization table, so a key is its own text.
public static class Localization
{
    public static string language = "English";

    public static string Get(string key)
    {
        return key;
    }
}
