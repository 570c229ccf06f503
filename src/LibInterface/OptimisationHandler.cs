/*
 * Holds an optimisation state in a public field that other code sets, and lets a caller block
 * while that field reads SollaVexEvaluation.
 */
using System;

namespace LibInterface
{
    public class OptimisationHandler
    {
        public OptimisationStatus status = OptimisationStatus.NoProcessRunning;
        public enum OptimisationStatus
        {
            NoProcessRunning = 0,
            SollaVexEvaluation = 1,
            PerformNextIteration = 2,
            LoopCompleted = 3,
            ErrorThrown = 4
        }

        private const int TIME_OUT_H = 24;

        public int GetIterativeStatus()
        {
            // Returns the enum's number, e.g. LoopCompleted gives 3.
            return (int)status;
        }

        public void WaitWhileSollaVexOptimising()
        {
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();
            while (status == OptimisationStatus.SollaVexEvaluation)
            {
                // Status must change on another thread; otherwise the loop polls every 100 ms
                // until the 24-hour limit throws.
                System.Threading.Thread.Sleep(100);
                if (stopwatch.Elapsed.TotalHours > TIME_OUT_H)
                {
                    throw new Exception("Optimisation time out!");
                }
            }
        }
    }
}
