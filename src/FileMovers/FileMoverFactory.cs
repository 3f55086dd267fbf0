/*
 * Turns the configured FileMover option into a mover. Directory moves files into the given target
 * location. Foldername moves them into a subfolder of the hot folder itself, and Recycler sends
 * them to the recycle bin.
 */
using System.IO;
using NLog;
using taldario.PDFCreator.Conversion.Settings.HotFolder.Enums;
using taldario.PDFCreator.Utilities;
using SystemWrapper.IO;

namespace taldario.PDFCreator.HotFolder.FileMovers
{
    public class FileMoverFactory
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public virtual IFileMover CreateFileMover(FileMover mover, string foldername, string targetlocation, string hotfolderPath)
        {
            switch (mover)
            {
                case FileMover.Directory:
                    return new DirectoryFileMover(hotfolderPath, targetlocation, new FileWrap(), new DirectoryWrap(),
                        new PathUtil(new PathWrap(), new DirectoryWrap()));

                case FileMover.Foldername:
                    // E.g. hot folder C:\Hot with foldername "done" gives C:\Hot\done.
                    var destinationDirectory = Path.Combine(hotfolderPath, foldername);
                    return new DirectoryFileMover(hotfolderPath, destinationDirectory, new FileWrap(), new DirectoryWrap(),
                        new PathUtil(new PathWrap(), new DirectoryWrap()));

                case FileMover.Recycler:
                    return new RecycleBinFileMover();

                default:
                    // An unrecognised option yields null, so callers must check before use.
                    return null;
            }
        }
    }
}
