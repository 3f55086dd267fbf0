namespace taldario.PDFCreator.Conversion.Settings
{
    /// <summary>
    /// The root of the program's settings, as the settings file holds them.
    /// </summary>
    public class AppSettings
    {
        public HotFolderSettings HotFolderSettings { get; set; } = new HotFolderSettings();
        public bool EnableUsageStatistics { get; set; }
    }
}
