/*
 * Hardware section of the report: machine-wide facts held as strings, plus the processor and the
 * list of drives. Counts and memory are text as well, so the test expects RAM as a formatted value
 * with a unit rather than a byte count.
 */
using System.Collections.Generic;

namespace Brironix.ERPAnalyser.Schema
{
    public class Hardware
    {
        public string Domain { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public string NetworkServerModeEnabled { get; set; }
        public string NumberOfLogicalProcessors { get; set; }
        public string NumberOfProcessors { get; set; }
        public string PCSystemType { get; set; }
        public string PrimaryOwnerName { get; set; }
        public string Status { get; set; }
        public string SystemFamily { get; set; }
        public string SystemSKUNumber { get; set; }
        public string SystemType { get; set; }
        public string RAM { get; set; }
        public Processor Processor { get; set; }
        public List<Drive> DriveList { get; set; }
    }
}
