/*
 * Gives the token replacer that fills tokens in hot folder paths.
 */
using taldario.PDFCreator.Utilities.Tokens;

namespace taldario.PDFCreator.Conversion.Jobs
{
    public interface ITokenReplacerFactory
    {
        TokenReplacer BuildTokenReplacerForHotFolder();
    }
}
