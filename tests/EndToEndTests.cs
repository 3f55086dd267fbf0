/*
 * Drives the whole hot folder pipeline that Program.BuildHotFolderObserverManager builds, using
 * settings with one active and one inactive config and a RecordingConversion in place of real
 * printing. One file is written before watching starts and two after, and the test polls until
 * each has reached its target folder. It then checks what was handed to the conversion, that the
 * hot folder is empty, and which folders still exist after StopWatchingAll.
 */
using System;
using System.IO;
using System.Linq;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.HotFolder.Enums;
using taldario.PDFCreator.Core.SettingsManagement;
using Xunit;

namespace taldario.PDFCreator.HotFolder.Tests
{
    public class EndToEndTests
    {
        [Fact]
        public void Program_converts_and_moves_files_until_stopped()
        {
            var root = Directory.CreateTempSubdirectory("hotfolder-").FullName;
            // The real folder uses the current user name where the config has the <Username>
            // token, so the active config only sees files if that token is resolved when watching
            // starts.
            var hotFolder = Path.Combine(root, Environment.UserName, "hot");
            Directory.CreateDirectory(hotFolder);
            // Written before StartWatchingAll, so this checks that files already in the folder are
            // picked up, not only new ones.
            File.WriteAllText(Path.Combine(hotFolder, "before.txt"), "text");
            var sourceFiles = Path.Combine(root, "Source Files");
            var unprintable = Path.Combine(root, "Unprintable");

            var active = new HotFolderConfig
            {
                IsActive = true, HotFolderPath = Path.Combine(root, "<Username>", "hot"), Printer = "PrinterA",
                SourceFileMover = FileMover.Directory, SourceFilesPath = sourceFiles,
                UnprintableFileMover = FileMover.Directory, UnprintableFilesPath = unprintable
            };
            var inactive = new HotFolderConfig { HotFolderPath = Path.Combine(root, "inactive") };
            var settings = new AppSettings { HotFolderSettings = { IsEnabled = true, HotFolderConfigs = { active, inactive } } };
            var conversion = new RecordingConversion();
            var manager = Program.BuildHotFolderObserverManager(new SettingsProvider(settings), conversion);

            manager.StartWatchingAll();
            Assert.True(manager.IsRunning(active));
            Assert.False(manager.IsRunning(inactive));
            // The config object still holds the raw token, so resolving it must not write back
            // into the settings.
            Assert.Contains("<Username>", active.HotFolderPath);

            // Waiting for the first file shows the watcher is live before the next files are
            // written.
            Poll.Until(() => File.Exists(Path.Combine(sourceFiles, "before.txt")));
            File.WriteAllText(Path.Combine(hotFolder, "after.pdf"), "pdf");
            File.WriteAllText(Path.Combine(hotFolder, "unknown.xyz"), "?");
            Poll.Until(() => File.Exists(Path.Combine(sourceFiles, "after.pdf")) && File.Exists(Path.Combine(unprintable, "unknown.xyz")));

            // Distinct tolerates a file being reported more than once, and OrderBy makes the check
            // independent of arrival order.
            Assert.Equal(new[] { "after.pdf", "before.txt" }, conversion.Converted.Select(c => Path.GetFileName(c.File)).Distinct().OrderBy(f => f));
            Assert.All(conversion.Converted, c => Assert.Equal("PrinterA", c.Parameters.Printer));
            Assert.Empty(Directory.GetFiles(hotFolder));

            // This empties the unprintable folder, while the source folder still holds both moved
            // files; after stopping, the empty target folder is expected to be gone and the
            // non-empty one kept.
            File.Delete(Path.Combine(unprintable, "unknown.xyz"));
            manager.StopWatchingAll();
            Assert.False(manager.IsRunning(active));
            Assert.False(Directory.Exists(unprintable));
            Assert.True(Directory.Exists(sourceFiles));
            // The inactive config's folder is never created.
            Assert.False(Directory.Exists(inactive.HotFolderPath));
        }
    }
}
