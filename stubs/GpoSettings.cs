// Stand-in for Windows' group policy: no policy is set.
namespace taldario.PDFCreator.Conversion.Settings.GroupPolicies
{
    public class GpoSettings : IGpoSettings
    {
        public bool DisableUsageStatistics => false;
    }
}
