/*
 * Starts an external program without a window, passes it one argument string and blocks until it
 * ends, then returns its exit code. The command line is printed to the console before the start. A
 * missing executable throws InvalidOperationException before any process is created.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Talnetro.Core.CommandLine
{
    public class ApplicationExecutionService
    {
        public static int ExecuteProgram(string pathToExecutable, string arguments)
        {
            if (!File.Exists(pathToExecutable))
            {
                throw new InvalidOperationException("Could not find " + pathToExecutable + " Configuration File error.");
            }
            Console.WriteLine(pathToExecutable + " " + arguments);
            var process = new Process
                        {
                            StartInfo =
                                {
                                    UseShellExecute = false,                                     
                                    CreateNoWindow = true,
                                    FileName = pathToExecutable,
                                    Arguments = arguments
                                }
                        };
            process.Start();
            // 15 * 60 * 1000 is 900000 milliseconds, so a run longer than fifteen minutes is
            // killed.
            if (!process.WaitForExit(15 * 60 * 1000))
            {
                process.Kill();
                // Waiting again after Kill lets the process finish exiting, so ExitCode can be
                // read without throwing.
                process.WaitForExit();
            }
            var exitCode = process.ExitCode;
            process.Close();
            return exitCode;
        }
    }
}
