namespace GALMEZA.Utilities.Models;

/// <summary>
/// Where StringUtilities.SeparateStringInSpaces pads text of an odd length.
/// </summary>
public enum StringCompletion
{
    None,
    Leading,
    Trailing
}
