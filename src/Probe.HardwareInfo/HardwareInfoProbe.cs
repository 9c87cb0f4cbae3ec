/*
 * Builds a snapshot of the machine's hardware from WMI queries and local drive enumeration, and
 * stores it on the report's environment. RunInternal overrides the ProbeBase hook and hands off to
 * GetSystemDetails. GetSystemDetails fills a Hardware object from Win32_ComputerSystem, a
 * Processor from Win32_Processor and a Drive list from the ready drives. Each WMI read goes
 * through GetPropertiesDetails, so a property that can't be read comes back as null and its field
 * stays unset. Lookup helpers turn numeric codes into labels, and FormatBytes turns byte counts
 * into readable sizes.
 */
using Brironix.ERPAnalyser.Core;
using Brironix.ERPAnalyser.Schema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.IO;

namespace Brironix.ERPAnalyser.Probe
{
    public class HardwareInfoProbe : ProbeBase
    {
        public override string ProbeName
        {
            get { return "Server Hardware Information"; }
        }

        /// <summary>
        /// Replaces any Hardware the environment already held with a freshly built snapshot;
        /// nothing else on the report is changed.
        /// </summary>
        protected override void RunInternal(ReportAnalysis reportAnalysis)
        {
            reportAnalysis.Environment.Hardware = GetSystemDetails();
        }

        private static Hardware GetSystemDetails()
        {
            var hardware = new Hardware();

            // Only the first computer-system instance is read; FirstOrDefault gives null when the
            // query returns no instances.
            var systemInfo = new ManagementObjectSearcher("Select * from Win32_ComputerSystem").Get().Cast<ManagementObject>().ToList().FirstOrDefault();
            hardware.Domain = GetPropertiesDetails(systemInfo, "Domain")?.ToString();
            hardware.Manufacturer = GetPropertiesDetails(systemInfo, "Manufacturer")?.ToString();
            hardware.Model = GetPropertiesDetails(systemInfo, "Model")?.ToString();
            hardware.Name = GetPropertiesDetails(systemInfo, "Name")?.ToString();
            hardware.NetworkServerModeEnabled = GetPropertiesDetails(systemInfo, "NetworkServerModeEnabled")?.ToString();
            hardware.NumberOfLogicalProcessors = GetPropertiesDetails(systemInfo, "NumberOfLogicalProcessors")?.ToString();
            hardware.NumberOfProcessors = GetPropertiesDetails(systemInfo, "NumberOfProcessors")?.ToString();
            // PCSystemType is only mapped when present, and it is converted through its string
            // form; a value of 4, for example, becomes "Enterprise Server".
            var pcSystemType = GetPropertiesDetails(systemInfo, "PCSystemType");
            if (pcSystemType != null)
            hardware.PCSystemType = GetPCSystemType(Convert.ToInt32(pcSystemType.ToString()));
            hardware.PrimaryOwnerName = GetPropertiesDetails(systemInfo, "PrimaryOwnerName")?.ToString();
            hardware.Status = GetPropertiesDetails(systemInfo, "Status")?.ToString();
            hardware.SystemFamily = GetPropertiesDetails(systemInfo, "SystemFamily")?.ToString();
            hardware.SystemSKUNumber = GetPropertiesDetails(systemInfo, "SystemSKUNumber")?.ToString();
            hardware.SystemType = GetPropertiesDetails(systemInfo, "SystemType")?.ToString();
            // TotalPhysicalMemory is a byte count, so FormatBytes can scale it, for example to "16
            // GB".
            var totalPhysicalMemory = GetPropertiesDetails(systemInfo, "TotalPhysicalMemory");
            if (totalPhysicalMemory != null)
            hardware.RAM = FormatBytes(Convert.ToInt64(totalPhysicalMemory.ToString()));

            // Name, manufacturer, address width and architecture come from the first processor
            // only, while the core count below is summed over every processor returned by a second
            // query.
            var processorInfo = new ManagementObjectSearcher("Select * from Win32_Processor").Get().Cast<ManagementObject>().ToList().FirstOrDefault();
            var processor = new Processor();
            // Cores are added onto whatever value a new Processor starts with; two processors
            // reporting 8 cores each add 16.
            new ManagementObjectSearcher("Select * from Win32_Processor").Get().Cast<ManagementObject>().ToList().ForEach(x => processor.NumberOfCores += int.Parse(x["NumberOfCores"].ToString()));
            processor.AddressWidth = GetPropertiesDetails(processorInfo, "AddressWidth")?.ToString();
            var architecture = GetPropertiesDetails(processorInfo, "Architecture");
            // For example, a code of 9 gives "x64", and codes not in the lookup give "Unknown".
            if (architecture != null)
            processor.Architecture = GetArchitectureDetail(int.Parse(architecture.ToString()));
            processor.Manufacturer = GetPropertiesDetails(processorInfo, "Manufacturer")?.ToString();
            processor.Name = GetPropertiesDetails(processorInfo, "Name")?.ToString();

            hardware.Processor = processor;

            var driveList = new List<Drive>();
            foreach (var drive in DriveInfo.GetDrives())
            {
                // Drives that aren't ready, such as an empty removable drive, are skipped because
                // reading DriveFormat or the sizes of such a drive throws IOException.
                if (drive.IsReady)
                {
                    var driveDetails = new Drive();
                    driveDetails.Name = drive.Name;
                    driveDetails.DriveType = Convert.ToString(drive.DriveType);
                    driveDetails.DriveFormat = drive.DriveFormat;
                    driveDetails.TotalSize = FormatBytes(drive.TotalSize);
                    driveDetails.TotalFreeSpace = FormatBytes(drive.TotalFreeSpace);
                    driveList.Add(driveDetails);
                }
            }

            hardware.DriveList = driveList;
            return hardware;
        }

        /// <summary>
        /// Returns the raw boxed WMI value. A ManagementException, such as the one raised for a
        /// property the class doesn't define, becomes null, which is why callers use ?. or a null
        /// check.
        /// </summary>
        private static object GetPropertiesDetails(ManagementObject mgmtObject, string propertyName)
        {
            try
            {
                return mgmtObject.GetPropertyValue(propertyName);
            }
            catch (ManagementException)
            {
                return null;
            }
        }

        /// <summary>
        /// Codes 4, 5, 7, 8 and anything above 9 fall through to "Unknown".
        /// </summary>
        private static string GetArchitectureDetail(int architectureNumber)
        {
            if (architectureNumber == 0)
                return "x86";
            if (architectureNumber == 1)
                return "MIPS";
            if (architectureNumber == 2)
                return "Alpha";
            if (architectureNumber == 3)
                return "PowerPC";
            if (architectureNumber == 6)
                return "Itanium-based systems";
            if (architectureNumber == 9)
                return "x64";
            return "Unknown";
        }

        /// <summary>
        /// Values outside 0 to 8 fall through to "Unknown".
        /// </summary>
        private static string GetPCSystemType(int type)
        {
            if (type == 0)
                return "Unspecified";
            if (type == 1)
                return "Desktop";
            if (type == 2)
                return "Laptop/Mobile";
            if (type == 3)
                return "Workstation";
            if (type == 4)
                return "Enterprise Server";
            if (type == 5)
                return "Small Office and Home Office(SOHO) Server";
            if (type == 6)
                return "Appliance PC";
            if (type == 7)
                return "Performance Server";
            if (type == 8)
                return "Maximum";
            return "Unknown";
        }

        private static bool IsVirtualMachine()
        {
            using (var computerSystems = new ManagementObjectSearcher("Select * from Win32_ComputerSystem").Get())
            {
                foreach (var computerInfo in computerSystems)
                {
                    var manufacturer = computerInfo["Manufacturer"].ToString().ToLower();

                    if ((manufacturer == "microsoft corporation" && computerInfo["Model"].ToString().ToUpperInvariant().Contains("VIRTUAL"))
                        || manufacturer.Contains("vmware") || computerInfo["Model"].ToString() == "VirtualBox")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Divides by 1024 while the value is at least 1024, moving one suffix along each time, and
        /// dblSByte holds the fractional quotient from the last step. For example, 1536 gives "1.5
        /// KB", 17179869184 divides three times to give "16 GB", and 512 skips the loop and stays
        /// "512 B".
        /// </summary>
        private static string FormatBytes(long bytes)
        {
            string[] Suffix = { "B", "KB", "MB", "GB", "TB" };
            int i;
            double dblSByte = bytes;
            // Integer division drops each remainder before the next step, so only the last step
            // keeps a fraction. For example, 1573376 becomes 1536.5 and then 1.5, giving "1.5 MB".
            for (i = 0; i < Suffix.Length && bytes >= 1024; i++, bytes /= 1024)
            {
                dblSByte = bytes / 1024.0;
            }

            // The "0.##" format keeps at most two decimals and drops trailing zeros, so 1.5 prints
            // as "1.5" rather than "1.50".
            return $"{dblSByte:0.##} {Suffix[i]}";
        }
    }
}
