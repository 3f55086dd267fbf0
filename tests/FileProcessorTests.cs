/*
 * Builds a real file processor through FileProcessorFactory over a fresh temporary hot folder,
 * with a RecordingConversion so no real conversion runs. Both movers are set to Foldername, so the
 * assertions expect moved files in the "Source Files" and "Unprintable Files" subfolders of the
 * hot folder. One group of tests checks which files IsFileProcessable accepts. The last test
 * checks the ProcessingResult and destination that ProcessFile gives for each file type.
 */
using System.Collections.Generic;
using System.IO;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Conversion.Settings.HotFolder.Enums;
using taldario.PDFCreator.Core.DirectConversion;
using taldario.PDFCreator.Core.Printing.Printer;
using taldario.PDFCreator.Core.SettingsManagement;
using taldario.PDFCreator.HotFolder.FileProcessors;
using taldario.PDFCreator.Utilities;
using SystemWrapper.IO;
using Xunit;

namespace taldario.PDFCreator.HotFolder.Tests
{
    public class FileProcessorTests
    {
        private readonly string _hotFolder = Directory.CreateTempSubdirectory("hotfolder-").FullName;

        /// <summary>
        /// Filter extensions come in as params, so a call with no extensions gives NoFilter with an
        /// empty list.
        /// </summary>
        private IFileProcessor BuildProcessor(FilterOption filterOption = FilterOption.NoFilter, params string[] filter)
        {
            var config = new HotFolderConfig
            {
                HotFolderPath = _hotFolder, FilterOption = filterOption, Filter = new List<string>(filter),
                SourceFileMover = FileMover.Foldername, UnprintableFileMover = FileMover.Foldername
            };
            var factory = new FileProcessorFactory(new FileAssoc(), new SettingsProvider(new AppSettings()), new PrinterHelper(),
                new RecordingConversion(), new FileWrap(), new DirectConversionHelper(), new PathUtil(new PathWrap(), new DirectoryWrap()));
            return factory.BuildFileProcessor(config);
        }

        private string CreateFile(string relativePath) => TestFiles.Create(_hotFolder, relativePath);

        [Theory]
        [InlineData(FilterOption.NoFilter, "a.xyz", true)]
        [InlineData(FilterOption.WhiteList, "a.PDF", true)]
        [InlineData(FilterOption.WhiteList, "a.txt", false)]
        [InlineData(FilterOption.BlackList, "a.PDF", false)]
        [InlineData(FilterOption.BlackList, "a.txt", true)]
        public void Filter_keeps_or_drops_listed_extensions_ignoring_case(FilterOption filterOption, string file, bool expected)
        {
            // The list mixes cases on purpose: "a.PDF" must match ".pdf", so matching ignores case
            // in both the white and black list rows.
            var processor = BuildProcessor(filterOption, ".pdf", ".Doc");

            Assert.Equal(expected, processor.IsFileProcessable(CreateFile(file)));
        }

        [Fact]
        public void Files_in_the_default_target_folders_are_excluded()
        {
            var processor = BuildProcessor();

            // These are the default target folder names; a file below either one, even one level
            // deeper, is rejected so moved files are not processed again.
            Assert.False(processor.IsFileProcessable(CreateFile("Source Files/a.pdf")));
            Assert.False(processor.IsFileProcessable(CreateFile("Unprintable Files/sub/a.pdf")));
            // "Source Files2" is accepted, so the exclusion compares whole folder names, not
            // prefixes.
            Assert.True(processor.IsFileProcessable(CreateFile("Source Files2/a.pdf")));
        }

        [Fact]
        public void Hidden_locked_extensionless_missing_files_and_desktop_ini_are_not_processable()
        {
            var processor = BuildProcessor();

            // A leading dot counts as hidden here.
            Assert.False(processor.IsFileProcessable(CreateFile(".hidden.pdf")));
            Assert.False(processor.IsFileProcessable(CreateFile("desktop.ini")));
            Assert.False(processor.IsFileProcessable(CreateFile("noextension")));
            Assert.False(processor.IsFileProcessable(Path.Combine(_hotFolder, "missing.pdf")));
            var locked = CreateFile("locked.pdf");
            // FileShare.None stops any other open, so the processor must see the file as locked
            // while the stream is alive.
            using (new FileStream(locked, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.False(processor.IsFileProcessable(locked));
            // Once the stream is disposed the same file passes, so the lock is checked on each
            // call and not remembered.
            Assert.True(processor.IsFileProcessable(locked));
        }

        [Fact]
        public void ProcessFile_converts_printable_types_ignoring_case_and_moves_the_rest_to_unprintable()
        {
            var processor = BuildProcessor();

            Assert.Equal(ProcessingResult.Unprintable, processor.ProcessFile(CreateFile("a.xyz")));
            // The upper-case extension is still recognised as printable, which gives Success and a
            // move to Source Files.
            Assert.Equal(ProcessingResult.Success, processor.ProcessFile(CreateFile("b.PNG")));
            // A file with no extension is Filtered, not Unprintable, so it is not treated as a
            // failed print.
            Assert.Equal(ProcessingResult.Filtered, processor.ProcessFile(CreateFile("noextension")));
            Assert.True(File.Exists(Path.Combine(_hotFolder, "Unprintable Files", "a.xyz")));
            Assert.True(File.Exists(Path.Combine(_hotFolder, "Source Files", "b.PNG")));
        }
    }
}
