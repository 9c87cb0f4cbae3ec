/*
 * One drive's entry in the hardware report, with its type, format and sizes all held as text.
 */
namespace Brironix.ERPAnalyser.Schema
{
    public class Drive
    {
        public string Name { get; set; }
        public string DriveType { get; set; }
        public string DriveFormat { get; set; }
        public string TotalSize { get; set; }
        public string TotalFreeSpace { get; set; }
    }
}
