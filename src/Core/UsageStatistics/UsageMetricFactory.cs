using System;
using taldario.UsageStatistics;

namespace taldario.PDFCreator.Core.UsageStatistics
{
    public class UsageMetricFactory : IUsageMetricFactory
    {
        /// <summary>
        /// Makes the metric with the fields every metric shares filled in.
        /// </summary>
        public T CreateMetric<T>() where T : UsageMetricBase, new()
        {
            return new T
            {
                Version = typeof(UsageMetricFactory).Assembly.GetName().Version?.ToString(),
                EventTime = DateTime.UtcNow
            };
        }
    }
}
