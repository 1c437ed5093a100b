/// <summary>
/// The language of the scene texts and the price table.
/// </summary>
public enum ScriptLanguage
{
    Chinese = 0,
    English
}
