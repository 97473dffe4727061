using System;

namespace Phoenix.Helpers.Misc {
    /// <summary>
    /// A report that tells of its updates; Clone gives a snapshot of it.
    /// </summary>
    public interface IReport : ICloneable {
        event EventHandler Updated;
    }
}
