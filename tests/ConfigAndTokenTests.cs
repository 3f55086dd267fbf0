/*
 * Checks two startup steps for hot folders: HotFolderConfigChecker accepts a config only with
 * rooted paths where they are needed, and HotFolderTokenHelper fills known tokens in all three
 * paths while leaving unknown ones as written.
 */
using System;
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.HotFolder.Enums;
using taldario.PDFCreator.Core.Startup.HotFolder;
using taldario.PDFCreator.HotFolder.Utilities;
using Xunit;

namespace taldario.PDFCreator.HotFolder.Tests
{
    public class ConfigAndTokenTests
    {
        /// <summary>
        /// The source mover is Recycler in every case, so only the hot folder path and the
        /// unprintable target are checked; e.g. "/hot" with Directory and "source" fails because
        /// the target is not rooted, while Foldername with "" passes because its target is never
        /// looked at.
        /// </summary>
        [Theory]
        [InlineData("/hot", FileMover.Directory, "/source", true)]
        [InlineData("", FileMover.Foldername, "", false)]
        [InlineData("hot", FileMover.Foldername, "", false)]
        [InlineData("/hot", FileMover.Directory, "", false)]
        [InlineData("/hot", FileMover.Directory, "source", false)]
        [InlineData("/hot", FileMover.Foldername, "", true)]
        public void Config_checker_needs_absolute_hot_folder_and_directory_targets(string hotFolderPath, FileMover mover, string target, bool expected)
        {
            var config = new HotFolderConfig
            {
                HotFolderPath = hotFolderPath, SourceFileMover = FileMover.Recycler,
                UnprintableFileMover = mover, UnprintableFilesPath = target
            };

            Assert.Equal(expected, new HotFolderConfigChecker().CheckForStartingHotFolder(config));
        }

        [Fact]
        public void Token_helper_replaces_known_tokens_in_all_paths_and_keeps_unknown_ones()
        {
            var config = new HotFolderConfig
            {
                HotFolderPath = "/hot/<Username>/<Unknown>", SourceFilesPath = "/<ComputerName>", UnprintableFilesPath = "/<username>"
            };

            // ApplyTokens changes the config in place; the values come from this machine, so the
            // expected strings are built from Environment.
            new HotFolderTokenHelper(new TokenReplacerFactory()).ApplyTokens(config);

            Assert.Equal("/hot/" + Environment.UserName + "/<Unknown>", config.HotFolderPath);
            Assert.Equal("/" + Environment.MachineName, config.SourceFilesPath);
            // The lowercase <username> still matches, as token names ignore case.
            Assert.Equal("/" + Environment.UserName, config.UnprintableFilesPath);
        }
    }
}
