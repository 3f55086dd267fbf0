// Stand-in for Windows' file associations: the file types that a plain Windows install can print
// through the shell, text (Notepad) and rich text (WordPad), each with print and printto.
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Utilities
{
    public class FileAssoc : IFileAssoc
    {
        private static readonly HashSet<string> PrintableTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { ".txt", ".rtf" };

        public bool HasPrint(string extension) => PrintableTypes.Contains(extension);

        public bool HasPrintTo(string extension) => PrintableTypes.Contains(extension);
    }
}
