/*
 * Runs the log database's stored procedures through an injected persistor and maps the result rows
 * to IRow objects. Each public query passes a procedure name and name/value argument pairs to
 * Load. Load calls Execute to load the procedure, reset the persistor's arguments and run it, then
 * converts the first table's rows with ToRow. String overloads parse their input and forward to
 * the typed overloads. LoadStatistics fills LogCount, OldestLog and NewestLog, which keep their
 * default values until it is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Phoenix.Log.Writer;

namespace Phoenix.Log.Reader
{
    /// <summary>
    /// Reads the log database through the stored procedures of its Query table.
    /// </summary>
    public class LogReader : ILogReader
    {
        #region Fields

        /// <summary>
        /// Thresholds are sent as invariant-culture text down to milliseconds, whatever the
        /// machine's culture.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Every query shares this persistor, and Execute clears and refills its Arguments each
        /// time, so queries on one reader must not overlap.
        /// </summary>
        private readonly IPersistor persistor;

        #endregion

        #region Ctors

        internal LogReader(IPersistor persistor)
        {
            this.persistor = persistor;
        }

        #endregion

        #region Properties

        public uint LogCount { get; private set; }

        public DateTime NewestLog { get; private set; }

        public DateTime OldestLog { get; private set; }

        #endregion

        #region Methods

        public List<IRow> GetAllLogs()
        {
            return Load(StoredProcedures.SELECT_LogSorted);
        }

        public List<IRow> GetChildren(Guid parent)
        {
            return Load(StoredProcedures.SELECT_Dependency, "ID", parent.ToString());
        }

        public List<IRow> GetChildren(string parent)
        {
            // new Guid throws FormatException when the text is not a GUID.
            return GetChildren(new Guid(parent));
        }

        public List<IRow> GetChildren(IRow baseLog)
        {
            return GetChildren(baseLog.Key);
        }

        public IRow GetLogById(Guid id)
        {
            // Gives null when no row has the id.
            return Load(StoredProcedures.SELECT_LogOnID, "ID", id.ToString()).FirstOrDefault();
        }

        public IRow GetLogById(string id)
        {
            return GetLogById(new Guid(id));
        }

        public List<IRow> GetLogsBetween(DateTime lowerThreshold, DateTime upperThreshold)
        {
            return Load(StoredProcedures.SELECT_LogsBetweenDate,
                "LowerThreshold", lowerThreshold.ToString(DateFormat, CultureInfo.InvariantCulture),
                "UpperThreshold", upperThreshold.ToString(DateFormat, CultureInfo.InvariantCulture));
        }

        public List<IRow> GetLogsBetween(string lowerThreshold, string upperThreshold)
        {
            // An unparsable string throws FormatException before any query runs.
            return GetLogsBetween(DateTime.Parse(lowerThreshold, CultureInfo.InvariantCulture), DateTime.Parse(upperThreshold, CultureInfo.InvariantCulture));
        }

        public List<IRow> GetLogsBy(Stamp stamp)
        {
            return GetLogsBy(new[] { stamp });
        }

        public List<IRow> GetLogsBy(Stamp[] logTypes)
        {
            // Stamps are sent as one comma-separated list of their numeric values: two stamps with
            // values 1 and 3 become "1,3", and an empty array gives an empty string.
            return Load(StoredProcedures.SELECT_LogsByType, "Types", string.Join(",", logTypes.Select(stamp => ((int)stamp).ToString()).ToArray()));
        }

        public List<IRow> GetLogsWithExceptionMessage(string value)
        {
            // The value is wrapped in % wildcards so that it can match anywhere in the text; null
            // or "" both become "%%".
            return Load(StoredProcedures.SELECT_LogsOnExceptionMessageContains, "Value", "%" + value + "%");
        }

        public List<IRow> GetLogsWithMessage(string value)
        {
            return Load(StoredProcedures.SELECT_LogsOnMessageContains, "Value", "%" + value + "%");
        }

        public List<IRow> GetLogsWithTitle(string value)
        {
            return Load(StoredProcedures.SELECT_LogsOnTitleContains, "Value", "%" + value + "%");
        }

        public string[] GetTitles()
        {
            // Title cells that are not strings, such as DBNull, come out as null.
            return Execute(StoredProcedures.SELECT_DistinctTitle).Tables[0].Rows.Cast<DataRow>()
                .Select(row => row["Title"] as string).ToArray();
        }

        public void LoadStatistics()
        {
            // Reads the first row, so an empty result table throws.
            DataRow row = Execute(StoredProcedures.SELECT_Statistics).Tables[0].Rows[0];
            LogCount = Convert.ToUInt32(row["LogCount"]);
            // An empty log has no dates, so DBNull maps to DateTime.MinValue.
            OldestLog = row["OldestLog"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["OldestLog"], CultureInfo.InvariantCulture);
            NewestLog = row["NewestLog"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["NewestLog"], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Arguments come in pairs: the parameter's name, then its value.
        /// </summary>
        private DataSet Execute(string storedProcedure, params string[] arguments)
        {
            // A false result becomes a LogException that names the procedure.
            if (!persistor.LoadStoredProcedure(storedProcedure))
            {
                throw new LogException(string.Format("The stored procedure '{0}' is not in the database!", storedProcedure));
            }

            // Clearing first stops the previous query's arguments from carrying into this one.
            persistor.Arguments.Clear();
            // Walks the arguments two at a time; an odd count makes arguments[i + 1] throw
            // IndexOutOfRangeException.
            for (int i = 0; i < arguments.Length; i += 2)
            {
                persistor.Arguments.Add(arguments[i], arguments[i + 1]);
            }

            return persistor.ExecuteQuery();
        }

        private List<IRow> Load(string storedProcedure, params string[] arguments)
        {
            return Execute(storedProcedure, arguments).Tables[0].Rows.Cast<DataRow>().Select(ToRow).ToList();
        }

        private static IRow ToRow(DataRow data)
        {
            // ID and fk_BaseLog must be GUID strings, or the cast or the Guid parse throws. Type
            // is cast to Stamp by its integer value.
            return new Row(new Guid((string)data["ID"]), new Guid((string)data["fk_BaseLog"]), Convert.ToDateTime(data["InsertDate"], CultureInfo.InvariantCulture))
            {
                Deepness = Convert.ToInt32(data["Deepness"]),
                ExceptionMessage = data["ExceptionMessage"] as string,
                Message = data["Message"] as string,
                Source = data["Source"] as string,
                StackTrace = data["StackTrace"] as string,
                Stamp = (Stamp)Convert.ToInt32(data["Type"]),
                Title = data["Title"] as string
            };
        }

        #endregion
    }
}
