namespace Velvivex.Core.Models
{
    /// <summary>
    /// One bar group of the job summary chart: job counts for one period.
    /// </summary>
    public class JobStatistics
    {
        public string Name { get; set; }
        public int Total { get; set; }
        public int InProgress { get; set; }
        public int OMS { get; set; }
        public int FinalEnd { get; set; }
    }
}
