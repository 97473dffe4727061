using System;
using System.Collections.Generic;
using System.Linq;

namespace Phoenix.Log.Reader
{
    /// <summary>
    /// An API to fetch data in a log database.
    /// </summary>
    public interface ILogReader
    {
        /// <summary>
        /// These summary values come from LoadStatistics, which must run before they are read.
        /// </summary>
        uint LogCount { get; }
        DateTime NewestLog { get; }
        DateTime OldestLog { get; }

        /// <summary>
        /// Retrieve all logs from the database.
        /// </summary>
        /// <returns>A list of gathered logs.</returns>
        List<IRow> GetAllLogs();

        /// <summary>
        /// Get all the children logs of a parent log.
        /// </summary>
        /// <param name="parent">The key as an hexadecimal string.</param>
        /// <returns>A list of direct children logs.</returns>
        List<IRow> GetChildren(Guid parent);

        /// <summary>
        /// Get all the children logs of a parent log.
        /// </summary>
        /// <param name="parent">The key as an hexadecimal string.</param>
        /// <returns>A list of direct children logs.</returns>
        List<IRow> GetChildren(string parent);

        /// <summary>
        /// Get all the children logs of a parent log.
        /// </summary>
        /// <param name="baseLog">The parent log.</param>
        /// <returns>A list of direct children logs.</returns>
        List<IRow> GetChildren(IRow baseLog);

        /// <summary>
        /// Each string overload takes the same value as text that its Guid or DateTime counterpart
        /// takes typed.
        /// </summary>
        IRow GetLogById(Guid id);
        IRow GetLogById(string id);
        List<IRow> GetLogsBetween(DateTime lowerThreshold, DateTime upperThreshold);
        List<IRow> GetLogsBetween(string lowerThreshold, string upperThreshold);
        /// <summary>
        /// The array overload filters on several stamps in one call.
        /// </summary>
        List<IRow> GetLogsBy(Stamp stamp);
        List<IRow> GetLogsBy(Stamp[] logTypes);
        /// <summary>
        /// These filters select entries whose field contains the given text.
        /// </summary>
        List<IRow> GetLogsWithExceptionMessage(string value);
        List<IRow> GetLogsWithMessage(string value);
        List<IRow> GetLogsWithTitle(string value);
        /// <summary>
        /// Returns each distinct title.
        /// </summary>
        string[] GetTitles();

        /// <summary>
        /// Launch the statistics to be able to get the data in access:
        /// <para>Max date</para>
        /// <para>Min date</para>
        /// <para>Total count of logs</para>
        /// </summary>
        void LoadStatistics();
    }
}
