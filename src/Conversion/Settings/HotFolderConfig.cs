using System.Collections.Generic;
using System.Linq;
using taldario.PDFCreator.Conversion.Settings.HotFolder.Enums;

namespace taldario.PDFCreator.Conversion.Settings
{
    /// <summary>
    /// One watched folder: where files are dropped, which printer converts them and where the
    /// originals go afterwards. Paths may hold tokens such as &lt;Username&gt;.
    /// </summary>
    public class HotFolderConfig
    {
        public string Guid { get; set; } = System.Guid.NewGuid().ToString();
        public bool IsActive { get; set; }
        public string HotFolderPath { get; set; } = "";
        public string SourceFilesPath { get; set; } = "";
        public string UnprintableFilesPath { get; set; } = "";
        public FileMover SourceFileMover { get; set; }
        public FileMover UnprintableFileMover { get; set; }
        public FilterOption FilterOption { get; set; }

        /// <summary>
        /// Extensions with their dot, e.g. ".pdf". Contains on it ignores case.
        /// </summary>
        public IEnumerable<string> Filter { get; set; } = new List<string>();

        public string Printer { get; set; } = "";

        public HotFolderConfig Copy()
        {
            var copy = (HotFolderConfig)MemberwiseClone();
            copy.Filter = Filter.ToList();
            return copy;
        }
    }
}
