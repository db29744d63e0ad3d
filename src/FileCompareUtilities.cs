using System.IO;

namespace GALMEZA.Utilities
{
    public static class FileCompareUtilities
    {
        /// <summary>
        /// Identical path strings return true without opening anything. Different spellings of the
        /// same file are still read byte by byte. A missing file throws FileNotFoundException.
        /// </summary>
        public static bool FileCompare(string filepath, string filepath2)
        {
            int file1byte;
            int file2byte;

            if (filepath == filepath2)
            {
                return true;
            }

            // Open the two files
            using (FileStream stream1 = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                using (FileStream stream2 = new FileStream(filepath2, FileMode.Open, FileAccess.Read))
                {

                    // Quick lenght check
                    if (stream1.Length != stream2.Length)
                    {
                        // Close the file
                        stream1.Close();
                        stream2.Close();

                        // and return false
                        return false;
                    }

                    // Byte by byte compare underlaying
                    do
                    {
                        // Read one byte from each file
                        file1byte = stream1.ReadByte();
                        file2byte = stream2.ReadByte();
                    }
                    while (( file1byte == file2byte ) && ( file1byte != -1 ));

                    stream1.Close();
                    stream2.Close();

                    // If it reach the end of file for both files then return equal if not return differences
                    return ( file1byte - file2byte ) == 0;
                }
            }
        }
    }
}
