namespace GALMEZA.Extensions;

public static class CharExtensions
{
    /// <summary>
    /// True for 0-9, a-f and A-F, giving that digit in upper case; false for any other char.
    /// </summary>
    public static bool TryGetUppercaseHex(this char c, out char upperHex)
    {
        if (!char.IsAsciiHexDigit(c))
        {
            upperHex = default;
            return false;
        }

        upperHex = char.ToUpperInvariant(c);
        return true;
    }
}
