/*
 * Tells whether a path lies on a network drive, matched by drive name.
 */
namespace taldario.PDFCreator.Utilities
{
    public interface IDriveInfoHelper
    {
        bool IsNetworkDrive(string path);
    }
}
