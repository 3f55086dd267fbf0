using System.IO;
using System.Linq;

namespace taldario.PDFCreator.Utilities
{
    public class DriveInfoHelper : IDriveInfoHelper
    {
        /// <summary>
        /// Looks at the drive that holds the path: the one with the longest name that the path
        /// starts with. A path on no known drive is not on a network drive.
        /// </summary>
        public bool IsNetworkDrive(string path)
        {
            var drive = DriveInfo.GetDrives()
                .Where(d => path == d.Name || path.StartsWith(d.Name.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
                .OrderByDescending(d => d.Name.Length)
                .FirstOrDefault();
            return drive?.DriveType == DriveType.Network;
        }
    }
}
