/*
 * Report root; Environment is created up front, so probes can fill it.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class ReportAnalysis
    {
        public Environment Environment { get; set; } = new Environment();
    }
}
