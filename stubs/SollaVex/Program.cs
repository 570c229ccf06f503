// Stand-in for the SollaVex application (the host DIC program, not part of this kit): its start.
using System;
using System.IO;
using System.Threading;
using LibInterface;

namespace SollaVex
{
    class Program
    {
        /// <summary>
        /// Loads the tree of sets from the data folder, publishes the first set to the add-ins
        /// and serves until it is stopped.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: mono SollaVex.exe <data folder>");
                return;
            }

            Application application = new Application(Path.GetFullPath(args[0]));
            RemotableServer.SetSessionInterface(application.Tree[0]);

            Console.WriteLine("SollaVex stand-in serving on port " + Server.GetCurrentSessionID());
            foreach (Dataset set in application.Tree)
            {
                Console.WriteLine(" - " + set.VisualName);
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
