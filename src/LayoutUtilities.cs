/*
 * Reads and writes layout text files and refuses to return or store empty content. ReadLayoutFile
 * checks that the file exists first, and the two write methods differ only in whether the path is
 * combined from a folder and a file name.
 */
using System;
using System.IO;

namespace GALMEZA.Utilities
{
    public static class LayoutUtilities
    {
        public static bool LayoutFileExists(string path) => File.Exists(path);

        public static string ReadLayoutFile(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("File does not exist: " + path, nameof(path));
            }

            string fileContent;
            // FileShare.Read lets other readers open the file at the same time but keeps writers
            // out until the read ends.
            using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var reader = new StreamReader(fileStream))
                {
                    fileContent = reader.ReadToEnd();
                }
            }

            // An existing but empty file is treated as a failure, so callers never receive an
            // empty layout.
            if(string.IsNullOrEmpty(fileContent))
            {
                throw new InvalidOperationException("Nothing read from file: " + path);
            }
            return fileContent;
        }

        public static void WriteLayoutFile(string basePath, string filename, string content)
        {
            string filepath = Path.Combine(basePath, filename);

            if (string.IsNullOrEmpty(content))
            {
                throw new InvalidOperationException("Attempting to write null or empty content to layout file");
            }

            // WriteAllText creates the file or overwrites all of it.
            File.WriteAllText(filepath, content);
        }

        public static void WriteLayoutFilePath(string path, string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                throw new InvalidOperationException("Attempting to write null or empty content to layout file");
            }

            File.WriteAllText(path, content);
        }
    }
}
