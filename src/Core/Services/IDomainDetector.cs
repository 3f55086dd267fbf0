/*
 * Tells whether the computer belongs to a domain, judged from the user's domain name.
 */
namespace taldario.PDFCreator.Core.Services.EnvironmentDetection
{
    public interface IDomainDetector
    {
        bool ComputerIsPartOfDomain();
    }
}
