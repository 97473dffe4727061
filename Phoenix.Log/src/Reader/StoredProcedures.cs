namespace Phoenix.Log.Reader
{
    /// <summary>
    /// Static class that contains the list of stored procedures. They are stored in the database. The class is internal because it shall not be called outside of the writer.
    /// </summary>
    internal static class StoredProcedures
    {
        /// <summary>
        /// Each constant is the name of a row in the database's Query table, passed to
        /// LoadStoredProcedure. Renaming one requires the same name in the schema script.
        /// </summary>
        public const string SELECT_Dependency = "SELECT_Dependency";
        public const string SELECT_DistinctTitle = "SELECT_DistinctTitle";
        public const string SELECT_LogOnID = "SELECT_LogOnID";
        public const string SELECT_LogSorted = "SELECT_LogSorted";
        public const string SELECT_LogStored = "SELECT_LogStored";
        public const string SELECT_LogsBetweenDate = "SELECT_LogsBetweenDate";
        public const string SELECT_LogsByType = "SELECT_LogsByType";
        public const string SELECT_LogsOnExceptionMessageContains = "SELECT_LogsOnExceptionMessageContains";
        public const string SELECT_LogsOnMessageContains = "SELECT_LogsOnMessageContains";
        public const string SELECT_LogsOnTitleContains = "SELECT_LogsOnTitleContains";
        public const string SELECT_Statistics = "SELECT_Statistics";
    }
}
