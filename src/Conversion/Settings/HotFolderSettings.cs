/*
 * Holds the hot folder on/off switch and the list of watched folders, empty by default.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Conversion.Settings
{
    public class HotFolderSettings
    {
        public bool IsEnabled { get; set; }
        public List<HotFolderConfig> HotFolderConfigs { get; set; } = new List<HotFolderConfig>();
    }
}
