/*
 * Gives the loaded settings root; callers can change its contents but not replace it.
 */
using taldario.PDFCreator.Conversion.Settings;

namespace taldario.PDFCreator.Core.SettingsManagementInterface
{
    public interface ISettingsProvider
    {
        AppSettings Settings { get; }
    }
}
