/*
 * Wraps System.IO directory operations with existence checks. DirectoryMove is built from
 * DirectoryCopy followed by TryDeleteDirectory. DirectoryCopy copies files and subdirectories in
 * parallel, recursing into each level.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace GALMEZA.Utilities
{
    public static class DirectoryUtilities
    {

        /// <summary>
        /// Note the argument order: destination first. An existing destination is deleted with all
        /// its contents before the move. When the source is missing, the method only makes sure the
        /// destination exists.
        /// </summary>
        public static void MoveDirectory(string newPath, string oldPath)
        {
            if (Directory.Exists(oldPath))
            {
                if (Directory.Exists(newPath))
                {
                    Directory.Delete(newPath, true);
                }
                Directory.Move(oldPath, newPath);
            }
            else
            {
                if (!Directory.Exists(newPath))
                {
                    Directory.CreateDirectory(newPath);
                }
            }
        }

        public static void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Returns true when the path is already absent. With forceFileDeletion false, a non-empty
        /// directory fails to delete, and that failure, like any other exception, becomes false.
        /// </summary>
        public static bool TryDeleteDirectory(string path, bool forceFileDeletion = true)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, forceFileDeletion);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies first and deletes the source second. The deletion result is ignored, so after a
        /// failed delete the source remains alongside the copy.
        /// </summary>
        public static void DirectoryMove(string sourceDirName, string destDirName, bool copySubDirs = true)
        {
            if (!Directory.Exists(sourceDirName))
            {
                throw new DirectoryNotFoundException("Temporal base path " + sourceDirName + " does not exist.");
            }
            DirectoryCopy(sourceDirName, destDirName, copySubDirs);
            TryDeleteDirectory(sourceDirName);
        }

        /// <summary>
        /// Merges into the destination: existing files with the same name are overwritten, and
        /// other files already there are kept.
        /// </summary>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs = true)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirName);
            }
            Directory.CreateDirectory(destDirName);

            // Get the files in the directory and copy them to the new location.
            Parallel.ForEach(dir.GetFiles().Select(f=> (f,Path.Combine(destDirName, f.Name))).ToList(),
                             destinationItem =>
                             {
                                 (FileInfo file, string path) = destinationItem;
                                 file.CopyTo(path, true);
                             });

            // Each subdirectory is copied by a recursive call, with all the subdirectories of one
            // level run in parallel; the lists are built with ToList before the parallel loops
            // start.
            if(copySubDirs)
            { 
                // If copying subdirectories, copy them and their contents to new location.
                Parallel.ForEach(dir.GetDirectories().Select(f=>(f, Path.Combine(destDirName, f.Name))).ToList(),
                                 dirItem =>
                                 {
                                     (DirectoryInfo dir, string path) = dirItem;
                                     DirectoryCopy(dir.FullName, path, copySubDirs);
                                 });
            }
        }
    }
}
