/*
 * Holds the seconds a Benchmark measured. Update stores them and raises Updated, and Clone gives a
 * detached copy for history snapshots.
 */
using System;

namespace Phoenix.Helpers.Misc {
    /// <summary>
    /// The time measured by a Benchmark.
    /// </summary>
    public class Report : IReport {
        public event EventHandler Updated;

        public double ElapsedSeconds { get; private set; }

        public object Clone() {
            return new Report { ElapsedSeconds = ElapsedSeconds };
        }

        internal void Update(double elapsedSeconds) {
            ElapsedSeconds = elapsedSeconds;
            Updated.Raise(this, EventArgs.Empty);
        }
    }
}
