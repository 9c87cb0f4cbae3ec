// Stand-in for Windows' WMI client (System.Management) on machines without WMI: answers the queries for
// Win32_ComputerSystem and Win32_Processor from this machine's /proc/cpuinfo and /proc/meminfo, read at each Get().
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private readonly string query;

        public ManagementObjectSearcher(string query)
        {
            this.query = query;
        }

        public ManagementObjectCollection Get()
        {
            var processorEntries = File.ReadAllText("/proc/cpuinfo").Split("\n\n")
                .Select(entry => entry.Split('\n').Where(line => line.Contains(':')).ToDictionary(
                    line => line.Substring(0, line.IndexOf(':')).Trim(), line => line.Substring(line.IndexOf(':') + 1).Trim()))
                .Where(entry => entry.ContainsKey("processor")).ToList();
            var physicalProcessors = processorEntries.GroupBy(entry => entry.GetValueOrDefault("physical id")).ToList();
            var objects = new List<ManagementBaseObject>();
            // Only these two exact query strings get an answer; any other query, or the same one
            // with other spelling or case, gives an empty collection, whereas WMI parses WQL
            // without regard to case.
            if (query == "Select * from Win32_ComputerSystem")
            {
                var memTotal = File.ReadLines("/proc/meminfo").First(line => line.StartsWith("MemTotal:"));
                // Only these four properties are given; reading any other Win32_ComputerSystem
                // property here throws ManagementException, while WMI supplies the class's other
                // properties.
                objects.Add(new ManagementObject(new Dictionary<string, object>
                {
                    ["Name"] = Environment.MachineName,
                    ["NumberOfLogicalProcessors"] = processorEntries.Count,
                    ["NumberOfProcessors"] = physicalProcessors.Count,
                    ["TotalPhysicalMemory"] = long.Parse(memTotal.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]) * 1024
                }));
            }
            else if (query == "Select * from Win32_Processor")
            {
                var architectureCodes = new Dictionary<Architecture, int>
                {
                    [Architecture.X86] = 0, [Architecture.X64] = 9, [Architecture.Arm] = 5, [Architecture.Arm64] = 12
                };
                foreach (var physicalProcessor in physicalProcessors)
                {
                    var first = physicalProcessor.First();
                    var properties = new Dictionary<string, object>
                    {
                        ["NumberOfCores"] = first.TryGetValue("cpu cores", out var cores) ? int.Parse(cores) : physicalProcessor.Count(),
                        ["AddressWidth"] = Environment.Is64BitOperatingSystem ? 64 : 32
                    };
                    if (architectureCodes.TryGetValue(RuntimeInformation.OSArchitecture, out var architecture))
                        properties["Architecture"] = architecture;
                    if (first.TryGetValue("vendor_id", out var manufacturer))
                        properties["Manufacturer"] = manufacturer;
                    if (first.TryGetValue("model name", out var name))
                        properties["Name"] = name;
                    objects.Add(new ManagementObject(properties));
                }
            }
            return new ManagementObjectCollection(objects);
        }
    }
}
