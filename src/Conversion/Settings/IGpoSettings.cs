namespace taldario.PDFCreator.Conversion.Settings.GroupPolicies
{
    /// <summary>
    /// Settings that an administrator enforces through group policy.
    /// </summary>
    public interface IGpoSettings
    {
        bool DisableUsageStatistics { get; }
    }
}
