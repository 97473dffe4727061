using System;
using System.Diagnostics;

namespace Phoenix.Helpers.Misc {
    /// <summary>
    /// Times the block from its construction to its Dispose, then updates the report.
    /// </summary>
    public class Benchmark : IDisposable {
        private readonly Report report;
        private readonly Stopwatch stopwatch = Stopwatch.StartNew();

        public Benchmark(Report report) {
            this.report = report;
        }

        public static Report GetReport() {
            return new Report();
        }

        /// <summary>
        /// The history keeps a snapshot of the report at each of its updates.
        /// </summary>
        public static History GetHistory(IReport report) {
            return new History(report);
        }

        public void Dispose() {
            stopwatch.Stop();
            report.Update(stopwatch.Elapsed.TotalSeconds);
        }
    }
}
