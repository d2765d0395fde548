/*
 * Picks an example by its first argument and passes the remaining arguments to it. An unknown or
 * missing name prints usage and returns 1.
 */
using System;
using System.Linq;

namespace Example
{
    /// <summary>
    /// Runs one part's example, chosen by the first argument; the rest are handed to it.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WinForms needs a single-threaded apartment on the thread that runs Application.Run,
        /// which the observations and tasks examples use.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // With no arguments, Skip gives an empty array and FirstOrDefault gives null, which
            // falls through to the usage line.
            var rest = args.Skip(1).ToArray();
            switch (args.FirstOrDefault())
            {
                case "observations":
                    return ObservationsExample.Run(rest);
                case "archive":
                    return ArchiveExample.Run();
                case "reporting":
                    return ReportingExample.Run();
                case "tasks":
                    return TasksExample.Run(rest);
                case "talnetro":
                    return TalnetroExample.Run(rest);
            }
            Console.WriteLine("usage: Example.exe observations|reporting|archive|tasks|talnetro ARGS");
            return 1;
        }
    }
}
