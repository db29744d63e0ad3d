/*
 * Splits text such as Layout 12 into a trimmed name and its trailing integer. It returns -1 as the
 * number when there is no trailing number, and null when no name remains or parsing fails.
 */
using System;
using System.Text.RegularExpressions;

namespace GALMEZA.Utilities
{
    public static class NameValuePairUtilities
    {
        public static Tuple<string, int> GetNameValuePair(string str)
        {
            try
            {
                //First, lets decode any number that is at the end of the main text
                string name = string.Empty;

                string numberText = Regex.Match(str, @"(\d+)", RegexOptions.RightToLeft).Value;

                if (!string.IsNullOrEmpty(numberText))
                {
                    // The last character that is neither a digit nor whitespace decides whether
                    // the last digit run ends the text.
                    string textPartInFront = Regex.Match(str, @"[^\d\s]", RegexOptions.RightToLeft).Value;

                    if (string.IsNullOrEmpty(textPartInFront))
                    {
                        return new Tuple<string, int>(str.Trim(), -1);
                    }

                    int lastNumberCharIndex = str.LastIndexOf(numberText);
                    int lastTextCharIndex = str.LastIndexOf(textPartInFront);
                    // For Layout 12 the t sits at 5 and 12 at 7, so the text is cut before the
                    // digits. For Item5b the b follows the 5, so the whole text is kept with -1.
                    if (lastTextCharIndex <= lastNumberCharIndex)
                    {
                        str = str.Substring(0, lastNumberCharIndex);
                    }
                    else
                    {
                        return new Tuple<string, int>(str.Trim(), -1);
                    }
                }

                name = str.TrimStart();

                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }

                // TryParse fails on values beyond int range, which then give -1.
                if (!string.IsNullOrEmpty(numberText) && int.TryParse(numberText, out int number))
                {
                    return new Tuple<string, int>(name.Trim(), number);
                }

                return new Tuple<string, int>(name.Trim(), -1);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
