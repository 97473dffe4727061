/*
 * Log severities from 1 (Fatal) to 6 (Debug); a larger number is less severe.
 */
namespace Phoenix.Log {
    /// <summary>
    /// Logger stamp.
    /// </summary>
    public enum Stamp {
        Fatal   = 1,
        Error   = 2,
        Warning = 3,
        Info    = 4,
        Flag    = 5,
        Debug   = 6
    }
}
