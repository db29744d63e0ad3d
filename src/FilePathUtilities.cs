/*
 * Checks file paths before they are used. ValidateFilepath throws on a blank path, a wrong
 * extension or a missing file. IsFilePath returns a bool for absolute drive-letter paths that
 * contain no forbidden characters, and checks that the file exists only when asked.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace GALMEZA.Utilities
{
    public static class FilePathUtilities
    {
        /// <summary>
        /// Requires a drive letter, a colon and a backslash at the start, so relative, UNC and
        /// forward-slash paths fail.
        /// </summary>
        private const string _filepathStartRegexPattern = @"^[A-Za-z]:\\";

        public static void ValidateFilepath(string path, string extension)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException("'path' cannot be null or whitespace.", "path");
            }

            // Path.GetExtension includes the dot, so extension must include it too, as in .json;
            // letter case is ignored.
            if (string.Compare(Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase) != 0)
            {
                throw new ArgumentException("File format is not valid. Exp: " + extension + ". Current: " + Path.GetExtension(path), nameof(path));
            }

            if (!File.Exists(path))
            {
                throw new ArgumentException("Settings file does not exist", nameof(path));
            }
        }
        public static bool IsFilePath(string filepath, bool validateFileExistency = false)
        {
            if (string.IsNullOrWhiteSpace(filepath))
            {
                return false;
            }
            // The pattern is tested on the trimmed text, so leading spaces do not cause a
            // rejection.
            if (!Regex.IsMatch(filepath.Trim(), _filepathStartRegexPattern))
            {
                return false;
            }
            if (ContainsInvalidPathCharacters(filepath))
            {
                return false;
            }
            if (validateFileExistency && !File.Exists(filepath))
            {
                return false;
            }

            return true;
        }

        public static bool ContainsInvalidPathCharacters(string filePath)
        {
            for (int i = 0; i < filePath.Length; i++)
            {
                char c = filePath[i];
                // Characters below space are control characters and always fall through to the
                // invalid result.
                if (c >= ' ')
                {
                    switch (c)
                    {
                        case '"':
                        case '*':
                        case '<':
                        case '>':
                        case '?':
                        case '|':
                            // Breaking out of the switch, unlike continue, reaches the return
                            // below, so each listed character marks the path invalid; the colon is
                            // not listed, so drive prefixes pass.
                            break;
                        default:
                            continue;
                    }
                }

                return true; // Path contains invalid characters
            }

            return false;
        }
    }
}
