/*
 * Runs the console program as a separate dotnet process with USB5100_FLUX set or removed,
 * capturing its output and exit code. The tests check three cases: five flux values are echoed
 * after an identity line with exit 0, no variable fails to connect with exit 1, and a missing file
 * yields six "Not Connected" lines.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        // The stand-in reads USB5100_FLUX natively, so the program runs as its own process.
        static (string, int) Run(string flux)
        {
            var start = new ProcessStartInfo("dotnet", "CSharpConsole.dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardOutput = true
            };
            // Removing the variable first stops a value inherited from the test runner from
            // leaking in when flux is null.
            start.Environment.Remove("USB5100_FLUX");
            if (flux != null)
                start.Environment["USB5100_FLUX"] = flux;
            using var process = Process.Start(start);
            // Reading all output before WaitForExit avoids a hang if the redirected pipe fills.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (output, process.ExitCode);
        }

        [Fact]
        public void PrintsIdentityThenFiveReadings()
        {
            string flux = Path.GetTempFileName();
            File.WriteAllLines(flux, new[] { "1.25", "2.5", "-0.75", "3", "0.125" });
            Assert.Equal(("PC5180 stand-in, stubs/usb5100.c\n1.25\n2.5\n-0.75\n3\n0.125\n", 0), Run(flux));
        }

        [Fact]
        public void ReportsNoMeter()
        {
            Assert.Equal(("Unable to connect to PC5180: (Unable to find PC5180 on USB)\n", 1), Run(null));
        }

        [Fact]
        public void AnswersNotConnectedForNonPositiveHandle()
        {
            // Item1 is the output only, so the exit code is not checked for a missing file.
            Assert.Equal(string.Concat(System.Linq.Enumerable.Repeat("Not Connected\n", 6)), Run("/nonexistent/flux.txt").Item1);
        }
    }
}
