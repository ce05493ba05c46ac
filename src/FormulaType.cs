/// <summary>
/// Seven constants numbered 0 to 6, with HighInflation first and ExHigh last.
/// </summary>
public enum FormulaType
{
    HighInflation,
    LowInflation,
    AS1,
    Low,
    Medium,
    High,
    ExHigh,
}
