/*
 * File-system queries for the hot folder: listing a directory's files, checking existence,
 * readability and hidden state, and removing tokens from a path.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.HotFolder
{
    public interface IFileUtil
    {
        IList<string> GetListOfAllFilesInDirectory(string dir);
        bool FileExists(string fullPath);
        bool FileIsReadable(string fullPath);
        bool FileIsHidden(string fullPath);
        string GetPathWithoutTokens(string originalPath);
    }
}
