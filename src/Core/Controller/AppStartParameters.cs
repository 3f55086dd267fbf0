namespace taldario.PDFCreator.Core.Controller
{
    /// <summary>
    /// How files handed to the conversion are converted: with which printer, and without asking
    /// the user.
    /// </summary>
    public class AppStartParameters
    {
        public string Printer { get; set; } = "";
        public bool Silent { get; set; }
    }
}
