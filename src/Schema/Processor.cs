/*
 * One processor's facts; the core count is an integer while the other values stay text.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class Processor
    {
        public int NumberOfCores { get; set; }
        public string AddressWidth { get; set; }
        public string Architecture { get; set; }
        public string Manufacturer { get; set; }
        public string Name { get; set; }
    }
}
