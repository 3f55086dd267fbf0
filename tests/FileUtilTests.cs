/*
 * Checks FileUtil's two helpers: cutting a path back to the part before its first token, and
 * listing a folder's files recursively.
 */
using System.IO;
using Xunit;

namespace taldario.PDFCreator.HotFolder.Tests
{
    public class FileUtilTests
    {
        [Theory]
        [InlineData("/hot/in", "/hot/in")]
        [InlineData("/hot/<Username>/in", "/hot")]
        [InlineData("/hot/x<Date>", "/hot")]
        [InlineData(@"C:\Hot\<Username>\in", @"C:\Hot\")]
        public void GetPathWithoutTokens_cuts_at_the_first_token(string path, string expected)
        {
            Assert.Equal(expected, new FileUtil().GetPathWithoutTokens(path));
        }

        [Fact]
        public void Listing_is_recursive_subfolders_first_and_skips_recycle_bin()
        {
            var root = Directory.CreateTempSubdirectory("hotfolder-").FullName;
            foreach (var file in new[] { "a.pdf", "sub/b.pdf", "$RECYCLE.BIN/c.pdf" })
                TestFiles.Create(root, file);

            var files = new FileUtil().GetListOfAllFilesInDirectory(root);

            // The exact order is expected: subfolder files before the root's own, with the
            // $RECYCLE.BIN file left out.
            Assert.Equal(new[] { Path.Combine(root, "sub", "b.pdf"), Path.Combine(root, "a.pdf") }, files);
        }
    }
}
