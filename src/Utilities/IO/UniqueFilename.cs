using System.Collections.Generic;
using System.IO;
using SystemInterface.IO;

namespace taldario.PDFCreator.Utilities.IO
{
    /// <summary>
    /// Finds a free name for a file: the name itself, else "name_2.ext", "name_3.ext" and so on.
    /// </summary>
    public class UniqueFilename
    {
        private readonly string _path;
        private readonly IDirectory _directory;
        private readonly IFile _file;

        public UniqueFilename(string path, IDirectory directory, IFile file, IPathUtil pathUtil)
        {
            _path = path;
            _directory = directory;
            _file = file;
        }

        /// <summary>
        /// A name counts as taken when a file or folder stands there, or when it is one of
        /// reservedFilenames (may be null).
        /// </summary>
        public string CreateUniqueFileName(ICollection<string> reservedFilenames)
        {
            var directory = Path.GetDirectoryName(_path) ?? "";
            var name = Path.GetFileNameWithoutExtension(_path);
            var extension = Path.GetExtension(_path);

            var candidate = _path;
            for (var i = 2; IsTaken(candidate, reservedFilenames); i++)
            {
                candidate = Path.Combine(directory, name + "_" + i + extension);
            }
            return candidate;
        }

        private bool IsTaken(string path, ICollection<string> reservedFilenames)
        {
            return _file.Exists(path) || _directory.Exists(path) || reservedFilenames?.Contains(path) == true;
        }
    }
}
