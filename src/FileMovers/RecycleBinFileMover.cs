/*
 * Sends a file to the recycle bin through an API wrapper; the parameterless constructor supplies a
 * default wrapper, while the other lets callers inject one.
 */
namespace taldario.PDFCreator.HotFolder.FileMovers
{
    public class RecycleBinFileMover : IFileMover
    {
        private readonly FileOperationApiWrapper _fileOperationApi;

        public RecycleBinFileMover(FileOperationApiWrapper fileOperationApi)
        {
            _fileOperationApi = fileOperationApi;
        }

        public RecycleBinFileMover() : this(new FileOperationApiWrapper())
        {
        }

        public void MoveFile(string originalFilePath)
        {
            _fileOperationApi.MoveToRecycleBinSilent(originalFilePath);
        }
    }
}
