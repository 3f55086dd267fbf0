using System;
using System.IO;
using SystemInterface.IO;

namespace taldario.PDFCreator.Utilities
{
    public class PathUtil : IPathUtil
    {
        private readonly IPath _path;

        public PathUtil(IPath path, IDirectory directory)
        {
            _path = path;
        }

        /// <summary>
        /// True when path lies inside folder. Full paths are compared, and folder must match whole
        /// names: "/hot/Source Files2/x" is not inside "/hot/Source Files".
        /// </summary>
        public bool IsSubdirectory(string path, string folder)
        {
            var fullFolder = _path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return _path.GetFullPath(path).StartsWith(fullFolder, StringComparison.Ordinal);
        }
    }
}
