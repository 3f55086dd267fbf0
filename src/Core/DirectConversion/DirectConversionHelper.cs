using System;
using System.Collections.Generic;
using taldario.PDFCreator.Utilities;

namespace taldario.PDFCreator.Core.DirectConversion
{
    public class DirectConversionHelper : IDirectConversionHelper
    {
        /// <summary>
        /// PDF and PostScript files are converted directly; raster images are converted without
        /// printing them first.
        /// </summary>
        private static readonly HashSet<string> Extensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            ".pdf", ".ps", ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff"
        };

        public bool IsImageOrDirectConversion(string path)
        {
            return Extensions.Contains(PathSafe.GetExtension(path));
        }
    }
}
