using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace taldario.PDFCreator.Utilities.Tokens
{
    /// <summary>
    /// Replaces tokens written as &lt;Name&gt; with their values. Names ignore case.
    /// </summary>
    public class TokenReplacer
    {
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public void AddToken(string name, string value)
        {
            _tokens[name] = value;
        }

        /// <summary>
        /// Tokens that are not known stay as they are written.
        /// </summary>
        public string ReplaceTokens(string text)
        {
            return Regex.Replace(text, "<([^<>]+)>",
                match => _tokens.TryGetValue(match.Groups[1].Value, out var value) ? value : match.Value);
        }
    }
}
