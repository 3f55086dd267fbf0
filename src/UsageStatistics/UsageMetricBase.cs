using System;

namespace taldario.UsageStatistics
{
    /// <summary>
    /// A metric sent to the usage statistics server: its event name and the fields every metric
    /// carries.
    /// </summary>
    public abstract class UsageMetricBase
    {
        public abstract string EventName { get; }
        public string Version { get; set; }
        public DateTime EventTime { get; set; }
    }
}
