using System;
using taldario.PDFCreator.Utilities.Tokens;

namespace taldario.PDFCreator.Conversion.Jobs
{
    /// <summary>
    /// Hot folder paths know the tokens of this machine and its user.
    /// </summary>
    public class TokenReplacerFactory : ITokenReplacerFactory
    {
        public TokenReplacer BuildTokenReplacerForHotFolder()
        {
            var tokenReplacer = new TokenReplacer();
            tokenReplacer.AddToken("Username", Environment.UserName);
            tokenReplacer.AddToken("ComputerName", Environment.MachineName);
            return tokenReplacer;
        }
    }
}
