using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

// The tests start processes that each take a port: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AddInKit.Tests
{
    /// <summary>
    /// The stand-in SollaVex application, started under Mono as its users start it, on a copy of the sample data.
    /// </summary>
    public sealed class StandInApplication : IDisposable
    {
        /// <summary>
        /// Each instance gets its own folder, so edits made by one test never reach another.
        /// Dispose deletes it.
        /// </summary>
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "sollavex-" + Guid.NewGuid().ToString("N"));
        public readonly int Port;
        readonly Process process;
        readonly Task<string> output;

        /// <param name="answers">the lines typed at the application's prompts, in order</param>
        public StandInApplication(params string[] answers)
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                // The path relative to the data folder is kept, so the subfolders that make up the
                // sets survive the copy.
                string copy = DataFolder + file.Substring(data.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }

            process = Start("SollaVex.exe", "\"" + DataFolder + "\"", answers);
            // The application's first line ends with its port, which is parsed after the last
            // space.
            string first = process.StandardOutput.ReadLine();
            Port = int.Parse(first.Substring(first.LastIndexOf(' ') + 1));
            // The rest of the output is drained so the application never blocks on a full pipe.
            output = process.StandardOutput.ReadToEndAsync();
        }

        /// <summary>
        /// Runs an add-in program against this application until it ends, and returns what it printed.
        /// </summary>
        public string Run(string program)
        {
            using (Process addIn = Start(program, "", new string[0], Port))
            {
                // Output is read to the end before waiting, because waiting first can deadlock
                // once the pipe fills.
                string printed = addIn.StandardOutput.ReadToEndAsync().Result;
                Assert.True(addIn.WaitForExit(60000), program + " did not end");
                return printed;
            }
        }

        static Process Start(string program, string arguments, string[] input, int port = 0)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            if (port != 0)
            {
                // The add-in finds the application through this variable. A port of 0 leaves it
                // unset.
                start.EnvironmentVariables["SollaVexCallerID"] = port.ToString();
            }
            Process process = Process.Start(start);
            foreach (string line in input)
            {
                process.StandardInput.WriteLine(line);
            }
            // Closing the input gives end of file after the answers, so a further prompt does not
            // wait forever.
            process.StandardInput.Close();
            return process;
        }

        public void Dispose()
        {
            // The application sleeps forever, so it has to be killed.
            process.Kill();
            process.WaitForExit();
            output.Wait();
            process.Dispose();
            // This runs last, after the process has exited and its output is drained, so nothing
            // still uses the folder.
            Directory.Delete(DataFolder, true);
        }
    }
}
