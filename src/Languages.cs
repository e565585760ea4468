/// <summary>
/// The languages of the menu's dropdown, in its order; the value indexes LanguageManager's table.
/// </summary>
public enum Languages
{
    Spanish,
    English
}
