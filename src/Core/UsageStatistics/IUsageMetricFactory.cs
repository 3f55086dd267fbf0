/*
 * Creates a metric of any type with a parameterless constructor, shared fields filled in.
 */
using taldario.UsageStatistics;

namespace taldario.PDFCreator.Core.UsageStatistics
{
    public interface IUsageMetricFactory
    {
        T CreateMetric<T>() where T : UsageMetricBase, new();
    }
}
