namespace AutoLocalization
{
    /// <summary>
    /// The order of the language settings: index 3, English, is the language the texts are written in.
    /// </summary>
    public enum Languages
    {
        Arabic, Chinese, Dutch, English
    }
}
