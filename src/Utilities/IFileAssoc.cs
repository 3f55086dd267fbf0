namespace taldario.PDFCreator.Utilities
{
    /// <summary>
    /// The shell's file associations: which commands a file type offers.
    /// </summary>
    public interface IFileAssoc
    {
        /// <summary>
        /// The type prints to the default printer ("print" command).
        /// </summary>
        bool HasPrint(string extension);

        /// <summary>
        /// The type prints to a printer given by name ("printto" command).
        /// </summary>
        bool HasPrintTo(string extension);
    }
}
