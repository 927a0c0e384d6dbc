/*
 * Opens a connector, prints the reply to a SCPI identification query, then reads flux five times
 * before closing; if construction throws, the process exits with code 1.
 */
using System;
using PC5180Lib;

namespace CSharpConsole
{
    class Program
    {
        static void Main(string[] args)
        {
            PC5180Connector connector = null;
            try
            {
                connector = new PC5180Connector();
            }
            catch (Exception e)
            {
                // Exit stops here so execution never reaches the command calls with connector
                // still null.
                Console.WriteLine("Unable to connect to PC5180: (" + e.Message + ")"); Environment.Exit(1);
            }
            Console.WriteLine(connector.executeScpiCommand("*IDN?"));
            for (int i = 0; i < 5; i++)
            {
                // Each of the five passes sleeps after its query, so the loop waits about 5 × 2 s
                // = 10 s in all, including once after the last reading.
                Console.WriteLine(connector.executeScpiCommand(":MEASURE:FLUX?"));
                System.Threading.Thread.Sleep(2000);
            }
            // Close is reached only if no query above throws.
            connector.Close();
        }
    }
}
