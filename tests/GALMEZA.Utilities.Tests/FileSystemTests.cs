/*
 * Checks the directory, file and layout helpers against a real file system. Each test instance
 * gets a fresh temporary folder in _root, and Dispose deletes it with all its contents after the
 * test; WriteFile builds nested files inside it. Most tests assert both the returned value and the
 * resulting state on disk.
 */
namespace GALMEZA.Utilities.Tests;

public class FileSystemTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test sees its own empty folder.
    /// </summary>
    private readonly string _root = Directory.CreateTempSubdirectory("galmeza-tests-").FullName;

    public void Dispose() => Directory.Delete(_root, true);

    private string WriteFile(string relativePath, string content)
    {
        string path = Path.Combine(_root, relativePath);
        // Parent folders are created first so a path like src/sub/b.txt can be written in one
        // call.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, content);
        return path;
    }

    [Fact]
    public void CreateAndTryDeleteDirectory()
    {
        string path = Path.Combine(_root, "made");

        DirectoryUtilities.CreateDirectory(path);
        // A second call on a folder that already exists must not throw.
        DirectoryUtilities.CreateDirectory(path);
        Assert.True(Directory.Exists(path));

        Assert.True(DirectoryUtilities.TryDeleteDirectory(path));
        Assert.False(Directory.Exists(path));
        // Deleting a folder that is already gone still reports true.
        Assert.True(DirectoryUtilities.TryDeleteDirectory(path));
    }

    [Fact]
    public void MoveDirectory_ReplacesExistingTarget()
    {
        WriteFile("old/a.txt", "a");
        WriteFile("new/stale.txt", "stale");
        string target = Path.Combine(_root, "new");

        // The target comes first and the source second; the stale file already in the target must
        // not survive the move.
        DirectoryUtilities.MoveDirectory(target, Path.Combine(_root, "old"));

        Assert.True(File.Exists(Path.Combine(target, "a.txt")));
        Assert.False(File.Exists(Path.Combine(target, "stale.txt")));
        Assert.False(Directory.Exists(Path.Combine(_root, "old")));
    }

    [Fact]
    public void MoveDirectory_MissingSourceCreatesTarget()
    {
        string target = Path.Combine(_root, "new");

        // With no source folder the call creates an empty target rather than failing.
        DirectoryUtilities.MoveDirectory(target, Path.Combine(_root, "missing"));

        Assert.True(Directory.Exists(target));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DirectoryCopy_CopiesFilesAndOptionallySubfolders(bool copySubDirs)
    {
        WriteFile("src/a.txt", "a");
        WriteFile("src/sub/b.txt", "b");
        string target = Path.Combine(_root, "copy");

        DirectoryUtilities.DirectoryCopy(Path.Combine(_root, "src"), target, copySubDirs);

        Assert.Equal("a", File.ReadAllText(Path.Combine(target, "a.txt")));
        // b.txt appears in the copy only when subfolders are copied, and the source a.txt stays in
        // place either way.
        Assert.Equal(copySubDirs, File.Exists(Path.Combine(target, "sub", "b.txt")));
        Assert.True(File.Exists(Path.Combine(_root, "src", "a.txt")));
    }

    [Fact]
    public void DirectoryMove_CopiesAndDeletesSource()
    {
        WriteFile("src/sub/b.txt", "b");
        string target = Path.Combine(_root, "moved");

        DirectoryUtilities.DirectoryMove(Path.Combine(_root, "src"), target);

        Assert.Equal("b", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
        Assert.False(Directory.Exists(Path.Combine(_root, "src")));
    }

    [Fact]
    public void DirectoryMove_FailedCopyKeepsSource()
    {
        WriteFile("src/a.txt", "a");
        // The target is an existing file, so copying into it fails; the next assertion shows the
        // source is not deleted when the copy throws.
        string target = WriteFile("target", "a file, not a folder");

        Assert.ThrowsAny<IOException>(() => DirectoryUtilities.DirectoryMove(Path.Combine(_root, "src"), target));
        Assert.True(File.Exists(Path.Combine(_root, "src", "a.txt")));
    }

    [Fact]
    public void DirectoryCopyAndMove_MissingSourceThrows()
    {
        string missing = Path.Combine(_root, "missing");
        string target = Path.Combine(_root, "target");

        // Both the copy and the move report a missing source with DirectoryNotFoundException.
        Assert.Throws<DirectoryNotFoundException>(() => DirectoryUtilities.DirectoryCopy(missing, target));
        Assert.Throws<DirectoryNotFoundException>(() => DirectoryUtilities.DirectoryMove(missing, target));
    }

    [Fact]
    public void FileCompare_ComparesPathLengthAndBytes()
    {
        string first = WriteFile("1.bin", "abc");

        // Four cases: the same path, equal content, a longer file, and a file of the same length
        // differing in its last byte.
        Assert.True(FileCompareUtilities.FileCompare(first, first));
        Assert.True(FileCompareUtilities.FileCompare(first, WriteFile("2.bin", "abc")));
        Assert.False(FileCompareUtilities.FileCompare(first, WriteFile("3.bin", "abcd")));
        Assert.False(FileCompareUtilities.FileCompare(first, WriteFile("4.bin", "abd")));
    }

    [Fact]
    public void ValidateFilepath_AcceptsExistingFileWithExtension()
    {
        // The file ends in .XML while the expected extension is .xml, so the match ignores case;
        // the test passes when no exception is thrown.
        FilePathUtilities.ValidateFilepath(WriteFile("settings.XML", "<x/>"), ".xml");
    }

    [Fact]
    public void ValidateFilepath_BlankWrongExtensionOrMissingThrows()
    {
        string existing = WriteFile("settings.xml", "<x/>");

        Assert.Throws<ArgumentException>(() => FilePathUtilities.ValidateFilepath(" ", ".xml"));
        Assert.Throws<ArgumentException>(() => FilePathUtilities.ValidateFilepath(existing, ".json"));
        // The third case has the right extension but no file on disk.
        Assert.Throws<ArgumentException>(() => FilePathUtilities.ValidateFilepath(Path.Combine(_root, "no.xml"), ".xml"));
    }

    /// <summary>
    /// A drive-letter path passes when existence is not checked and fails when it is, since no such
    /// file is written; a rooted path without a drive letter, a path with a | character, and empty
    /// text all fail.
    /// </summary>
    [Theory]
    [InlineData(@"C:\data\file.txt", false, true)]
    [InlineData(@"C:\data\file.txt", true, false)]
    [InlineData("/tmp/file.txt", false, false)]
    [InlineData(@"C:\data\fi|le.txt", false, false)]
    [InlineData("", false, false)]
    public void IsFilePath_WantsDriveLetterValidCharsAndOptionallyTheFile(string path, bool checkExists, bool expected)
    {
        Assert.Equal(expected, FilePathUtilities.IsFilePath(path, checkExists));
    }

    [Theory]
    [InlineData("a\tb", true)]
    [InlineData("a?b", true)]
    [InlineData("a/b.txt", false)]
    public void ContainsInvalidPathCharacters_FlagsControlAndReservedChars(string path, bool expected)
    {
        Assert.Equal(expected, FilePathUtilities.ContainsInvalidPathCharacters(path));
    }

    [Fact]
    public void LayoutFile_WriteAndReadBack()
    {
        // WriteLayoutFile takes a folder and a file name; WriteLayoutFilePath takes the full path
        // and replaces the existing content.
        LayoutUtilities.WriteLayoutFile(_root, "main.layout", "<layout/>");
        string path = Path.Combine(_root, "main.layout");

        Assert.True(LayoutUtilities.LayoutFileExists(path));
        Assert.Equal("<layout/>", LayoutUtilities.ReadLayoutFile(path));

        LayoutUtilities.WriteLayoutFilePath(path, "<other/>");
        Assert.Equal("<other/>", LayoutUtilities.ReadLayoutFile(path));
    }

    [Fact]
    public void LayoutFile_MissingEmptyFileOrEmptyContentThrows()
    {
        string missing = Path.Combine(_root, "missing.layout");

        Assert.False(LayoutUtilities.LayoutFileExists(missing));
        Assert.Throws<FileNotFoundException>(() => LayoutUtilities.ReadLayoutFile(missing));
        Assert.Throws<InvalidOperationException>(() => LayoutUtilities.ReadLayoutFile(WriteFile("empty.layout", "")));
        Assert.Throws<InvalidOperationException>(() => LayoutUtilities.WriteLayoutFile(_root, "a.layout", ""));
        // Null content throws InvalidOperationException, not FileNotFoundException, even though
        // the path does not exist.
        Assert.Throws<InvalidOperationException>(() => LayoutUtilities.WriteLayoutFilePath(missing, null));
    }
}
