/*
 * Checks the three movers that FileMoverFactory creates. Its arguments are the mover kind, a
 * folder name, a target directory and the hot folder. Each test passes "ignored" for whichever of
 * these its mover does not use.
 */
using System;
using System.IO;
using taldario.PDFCreator.Conversion.Settings.HotFolder.Enums;
using taldario.PDFCreator.HotFolder.FileMovers;
using Xunit;

namespace taldario.PDFCreator.HotFolder.Tests
{
    public class FileMoverTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own temporary root.
        /// </summary>
        private readonly string _root = Directory.CreateTempSubdirectory("hotfolder-").FullName;

        private string CreateFile(string relativePath) => TestFiles.Create(_root, relativePath);

        [Fact]
        public void Directory_mover_keeps_subfolders_makes_names_unique_and_removes_emptied_folders()
        {
            var hotFolder = Path.Combine(_root, "hot");
            var target = Path.Combine(_root, "target");
            // This existing file collides with the first move, forcing the mover to pick a new
            // name.
            CreateFile("target/a/b/x.pdf");
            var mover = new FileMoverFactory().CreateFileMover(FileMover.Directory, "ignored", target, hotFolder);

            mover.MoveFile(CreateFile("hot/a/b/x.pdf"));
            mover.MoveFile(CreateFile("hot/y.pdf"));

            // TestFiles writes the relative path as content, so this proves x_2.pdf is the file
            // moved from the hot folder and not the one already there.
            Assert.Equal("hot/a/b/x.pdf", File.ReadAllText(Path.Combine(target, "a", "b", "x_2.pdf")));
            Assert.True(File.Exists(Path.Combine(target, "y.pdf")));
            // The emptied a/b folders in the hot folder are removed, but the hot folder itself
            // stays.
            Assert.False(Directory.Exists(Path.Combine(hotFolder, "a")));
            Assert.True(Directory.Exists(hotFolder));
        }

        [Fact]
        public void Foldername_mover_moves_into_the_named_subfolder_of_the_hot_folder()
        {
            var hotFolder = Path.Combine(_root, "hot");
            var mover = new FileMoverFactory().CreateFileMover(FileMover.Foldername, "Done", "ignored", hotFolder);

            mover.MoveFile(CreateFile("hot/x.pdf"));

            Assert.True(File.Exists(Path.Combine(hotFolder, "Done", "x.pdf")));
        }

        [Fact]
        public void Recycler_moves_the_file_into_the_trash()
        {
            // The trash lives under XDG_DATA_HOME, so pointing it at the temp root keeps the test
            // out of the user's real trash; the variable stays set for the whole process.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_root, "data"));
            var mover = new FileMoverFactory().CreateFileMover(FileMover.Recycler, "ignored", "ignored", _root);
            var file = CreateFile("x y.pdf");

            mover.MoveFile(file);

            Assert.False(File.Exists(file));
            Assert.True(File.Exists(Path.Combine(_root, "data", "Trash", "files", "x y.pdf")));
            // The .trashinfo Path entry is URL-encoded, so the space shows up as %20.
            Assert.Contains("Path=" + file.Replace(" ", "%20"), File.ReadAllText(Path.Combine(_root, "data", "Trash", "info", "x y.pdf.trashinfo")));
        }
    }
}
