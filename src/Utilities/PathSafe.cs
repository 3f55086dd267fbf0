using System.IO;

namespace taldario.PDFCreator.Utilities
{
    public static class PathSafe
    {
        /// <summary>
        /// The extension with its dot, e.g. ".pdf", or "" when the path has none.
        /// </summary>
        public static string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

        public static string Combine(params string[] paths)
        {
            return Path.Combine(paths);
        }
    }
}
