/// <summary>
/// The languages that Localizator keys its tables by.
/// </summary>
public enum Language
{
    RUS,
    ENG
}
