namespace GALMEZA.Utilities.Models;

/// <summary>
/// What StringUtilities.ConvertToHexFormatString does with hex text of an odd number of digits.
/// </summary>
public enum HexOddLengthAction
{
    None,
    RemoveLastChar,
    RemoveFirstChar,
    AddLeadingZero,
    AddTrailingZero
}
