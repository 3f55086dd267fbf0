/*
 * Reports the runtime's description of the operating system, as used for usage metrics.
 */
using System.Runtime.InteropServices;

namespace taldario.PDFCreator.Utilities
{
    public class OsHelper : IOsHelper
    {
        public string GetOsVersion()
        {
            return RuntimeInformation.OSDescription;
        }
    }
}
