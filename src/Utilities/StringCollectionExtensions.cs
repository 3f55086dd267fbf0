using System;
using System.Collections.Generic;
using System.Linq;

namespace taldario.PDFCreator.Utilities
{
    public static class StringCollectionExtensions
    {
        /// <summary>
        /// Contains for a list of names or extensions, ignoring case.
        /// </summary>
        public static bool Contains(this IEnumerable<string> collection, string value)
        {
            return collection.Any(s => string.Equals(s, value, StringComparison.OrdinalIgnoreCase));
        }
    }
}
