/*
 * Contract for getting a handled file out of the hot folder, by moving or recycling it.
 */
namespace taldario.PDFCreator.HotFolder.FileMovers
{
    public interface IFileMover
    {
        void MoveFile(string originalFilePath);
    }
}
