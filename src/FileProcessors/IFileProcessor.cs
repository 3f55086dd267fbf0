/*
 * Contracts for hot-folder file handling: a factory builds a processor from a hot-folder config.
 * The processor checks whether a path is processable and reports one of three outcomes per file.
 */
namespace taldario.PDFCreator.HotFolder.FileProcessors
{
    public interface IFileProcessor
    {
        ProcessingResult ProcessFile(string path);

        bool IsFileProcessable(string fullFilePath);
    }

    public enum ProcessingResult
    {
        Success,
        Unprintable,
        Filtered,
    }

    public interface IFileProcessorFactory
    {
        IFileProcessor BuildFileProcessor(taldario.PDFCreator.Conversion.Settings.HotFolderConfig config);
    }
}
