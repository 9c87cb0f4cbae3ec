/*
 * Runs the hardware probe once on a new report, printing the probe's name and then the filled
 * report as indented JSON on the console.
 */
using Brironix.ERPAnalyser.Probe;
using Brironix.ERPAnalyser.Schema;
using System;
using System.Text.Json;

namespace Brironix.ERPAnalyser.Examples
{
    public class Program
    {
        public static void Main()
        {
            var reportAnalysis = new ReportAnalysis();
            var probe = new HardwareInfoProbe();
            Console.WriteLine(probe.ProbeName);
            probe.Run(reportAnalysis);
            Console.WriteLine(JsonSerializer.Serialize(reportAnalysis, new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
