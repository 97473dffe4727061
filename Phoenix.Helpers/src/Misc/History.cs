/*
 * Keeps a growing list of cloned snapshots of one report, adding one each time its Updated event
 * fires.
 */
using System.Collections.Generic;

namespace Phoenix.Helpers.Misc {
    public class History {
        internal History(IReport report) {
            Reports = new List<Report>();
            report.Updated += (x, y) => {
                var sender = x as Report;
                // Events whose sender is not a Report add no snapshot.
                if (sender == null) {
                    return;
                }

                var copy = (Report)report.Clone();
                Reports.Add(copy);
            };
        }

        public List<Report> Reports { get; private set; }
    }
}
