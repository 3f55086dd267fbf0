using System;

namespace taldario.PDFCreator.Core.Services.EnvironmentDetection
{
    public class DomainDetector : IDomainDetector
    {
        /// <summary>
        /// Outside a domain the user's domain is the computer itself.
        /// </summary>
        public bool ComputerIsPartOfDomain()
        {
            return !string.Equals(Environment.UserDomainName, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
