/// <summary>
/// Languages the settings offer; as enum values they are numbered from 0 in this order.
/// </summary>
public enum LanguageSetting
{
    English,
    Vietnamese,
    Russian,
    Korean,
    Japanese,
    Spanish,
    Portuguese
}
