/*
 * Hands a list of files to the conversion, with a printer and silent flag.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Core.Controller
{
    public interface IFileConversionHelper
    {
        void HandleFileList(IList<string> files, AppStartParameters appStartParameters);
    }
}
