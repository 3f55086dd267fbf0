/*
 * Replaces tokens in the three path settings of a hot folder config, in place. One token replacer
 * is built on first use and reused for every later config.
 */
using taldario.PDFCreator.Conversion.Jobs;
using taldario.PDFCreator.Conversion.Settings;
using taldario.PDFCreator.Utilities.Tokens;

namespace taldario.PDFCreator.HotFolder.Utilities
{
    public class HotFolderTokenHelper : IHotFolderTokenHelper
    {
        private readonly ITokenReplacerFactory _tokenReplacerFactory;
        private TokenReplacer _tokenReplacer;

        public HotFolderTokenHelper(ITokenReplacerFactory tokenReplacerFactory)
        {
            _tokenReplacerFactory = tokenReplacerFactory;
        }

        public void ApplyTokens(HotFolderConfig config)
        {
            _tokenReplacer ??= _tokenReplacerFactory.BuildTokenReplacerForHotFolder();

            // Only these three paths change. The config passed in is modified directly, so a
            // caller that must keep the original placeholders passes a copy.
            config.HotFolderPath = _tokenReplacer.ReplaceTokens(config.HotFolderPath);
            config.SourceFilesPath = _tokenReplacer.ReplaceTokens(config.SourceFilesPath);
            config.UnprintableFilesPath = _tokenReplacer.ReplaceTokens(config.UnprintableFilesPath);
        }
    }
}
