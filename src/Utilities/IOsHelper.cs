namespace taldario.PDFCreator.Utilities
{
    public interface IOsHelper
    {
        /// <summary>
        /// The operating system's name and version.
        /// </summary>
        string GetOsVersion();
    }
}
