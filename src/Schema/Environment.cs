/*
 * Section of the report that holds the collected hardware facts.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class Environment
    {
        public Hardware Hardware { get; set; }
    }
}
