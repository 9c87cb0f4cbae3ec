/*
 * Checks the hardware probe end to end on the current machine, and calls its private static
 * helpers through reflection.
 */
using Brironix.ERPAnalyser.Schema;
using System;
using System.Reflection;
using Xunit;

namespace Brironix.ERPAnalyser.Probe.Tests
{
    public class HardwareInfoProbeTests
    {
        [Fact]
        public void RunFillsHardwareWithThisMachinesFacts()
        {
            var reportAnalysis = new ReportAnalysis();

            new HardwareInfoProbe().Run(reportAnalysis);

            var hardware = reportAnalysis.Environment.Hardware;
            Assert.Equal(System.Environment.MachineName, hardware.Name);
            Assert.Matches(@"^[\d.,]+ (B|KB|MB|GB|TB)$", hardware.RAM);
            Assert.True(hardware.Processor.NumberOfCores >= 1);
            // Expects a drive named "/", so this holds only where the root file system is listed,
            // as on Linux.
            Assert.Contains(hardware.DriveList, drive => drive.Name == "/");
            Assert.Null(hardware.PrimaryOwnerName);
        }

        [Fact]
        public void PrivateRulesFormatAndNameTheValues()
        {
            // Helpers are found by name at run time, so renaming one or changing its parameter
            // type fails here, not at compile time.
            Func<string, object, object> call = (name, argument) => typeof(HardwareInfoProbe)
                .GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { argument });

            Assert.Equal("1000 B", call("FormatBytes", 1000L));
            // 3 × 1024 × 1024 = 3145728 bytes gives "3 MB", so the units step by 1024.
            Assert.Equal("3 MB", call("FormatBytes", 3L * 1024 * 1024));
            Assert.Equal("x64", call("GetArchitectureDetail", 9));
            // 9 is the code the stub searcher gives for X64; an unmapped code such as 7 gives
            // "Unknown".
            Assert.Equal("Unknown", call("GetArchitectureDetail", 7));
            Assert.Equal("Enterprise Server", call("GetPCSystemType", 4));
            Assert.Equal("Unknown", call("GetPCSystemType", 42));
        }
    }
}
