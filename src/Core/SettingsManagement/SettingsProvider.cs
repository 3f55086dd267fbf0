/*
 * Holds the program's settings, either handed in or read from a JSON settings file, and exposes
 * them through a property with no setter.
 */
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Core.SettingsManagementInterface;

namespace taldario.PDFCreator.Core.SettingsManagement
{
    public class SettingsProvider : ISettingsProvider
    {
        public SettingsProvider(AppSettings settings)
        {
            Settings = settings;
        }

        public AppSettings Settings { get; }

        /// <summary>
        /// Reads a JSON settings file whose enums are written by name.
        /// </summary>
        public static SettingsProvider FromFile(string settingsFile)
        {
            // JSON property names must match case exactly, as System.Text.Json does by default; a
            // missing file or bad JSON throws here, and a file holding only null gives null
            // Settings.
            var options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };
            return new SettingsProvider(JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(settingsFile), options));
        }
    }
}
