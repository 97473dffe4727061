using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using Phoenix.Log.Properties;
using Phoenix.Log;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// Implements a persist layer for the SQLite data store.
    /// </summary>
    public class SQLitePersistor : IPersistor
    {
        #region Fields

        /// <summary>
        /// The path is inserted into the connection string as is.
        /// </summary>
        private const string ConnectionStringTemplate = "Data Source={0};Version=3;";
        /// <summary>
        /// Stored procedures are rows of the Query table, looked up by name, and their SQL text is
        /// loaded into Query.
        /// </summary>
        private const string SELECT_SP = "SELECT * FROM Query WHERE name = '{0}';";
        #endregion

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLitePersistor"/> class.
        /// </summary>
        public SQLitePersistor() : this(Settings.Default.DbPath) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SQLitePersistor"/> class.
        /// </summary>
        /// <param name="databasePath">The database to use.</param>
        public SQLitePersistor(string databasePath)
        {
            Arguments = new Dictionary<string, string>();
            ConnectionString =
                   string.Format(ConnectionStringTemplate, databasePath);

            // A missing database file makes this constructor create it by running the embedded
            // schema script; an existing file is used unchanged.
            if (!File.Exists(databasePath))
            {
                // Query is restored after the script has run, so the script text is not kept as
                // the current query.
                string oldQuery = Query;

                using (Stream stream = GetEmbeddedFile(typeof(SQLitePersistor).Assembly.GetName().Name, @"Resources.db.sql"))
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        Query = reader.ReadToEnd();
                    }
                }
                // Arguments is empty at this point, so the script runs with no parameters bound.
                ExecuteNonQuery();
                Query = oldQuery;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the collection of arguments.
        /// </summary>
        public Dictionary<string, string> Arguments { get; private set; }

        /// <summary>
        /// Gets the current query stored.
        /// </summary>
        public string Query { get; private set; }
        
        #endregion

        #region Methods
        
        private string ConnectionString { get; set; }

        #region Persistance Layers
        /// <summary>
        /// Execute the stored query without looking for a return value.
        /// </summary>
        /// <returns>true is some rows where impacted, or false if none.</returns>
        public bool ExecuteNonQuery()
        {
            int affectedRows;

            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = Query;
                    SetArguments(command);

                    connection.Open();
                    affectedRows = command.ExecuteNonQuery();
                    connection.Close();
                }
            }

            // Statements that change no rows, such as DDL, return false.
            if (affectedRows <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Attempts to executed the stored query.
        /// </summary>
        /// <returns>The resulting dataset.</returns>
        public DataSet ExecuteQuery()
        {
            // A new connection and command are created on every call; Fill opens and closes the
            // connection by itself.
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandText = Query;
                    command.CommandType = System.Data.CommandType.Text;
                    SetArguments(command);

                    DataSet dataset = new DataSet();
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                    {
                        adapter.Fill(dataset);
                    }

                    return dataset;
                }
            }
        }

        /// <summary>
        /// Attempts to executed the stored query.
        /// </summary>
        /// <returns>The resulting single value.</returns>
        public object ExecuteScalar()
        {
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(connection))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.CommandText = Query;
                    SetArguments(command);

                    connection.Open();
                    object result = command.ExecuteScalar();
                    connection.Close();
                    // The scalar is unboxed as long and then narrowed to int, so the query must
                    // return an INTEGER. A null result or another type throws
                    // InvalidCastException.
                    return (int)(long)result;
                }
            }
        }

        /// <summary>
        /// Load a stored method, store it's query and return a boolean if it exists in the DB.
        /// </summary>
        /// <param name="storedProcedureName">The method to select.</param>
        /// <returns>Return true if the stored method has been fetch, false if there's nothing in DB.</returns>
        public bool LoadStoredProcedure(string storedProcedureName)
        {
            int rows;
            DataSet set = new DataSet();

            try
            {
                // Quotes in the name are doubled so the lookup stays a single literal.
                string request = string.Format(SELECT_SP, storedProcedureName == null ? null : storedProcedureName.Replace("'", "''"));
                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
                {
                    using (SQLiteCommand command = new SQLiteCommand(connection))
                    {
                        command.CommandText = request;
                        command.CommandType = System.Data.CommandType.Text;

                        using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                        {
                            rows = adapter.Fill(set);
                        }
                    }
                }

                // When no procedure matches, false is returned and Query keeps its previous value.
                if (rows <= 0)
                {
                    return false;
                }
                // Only the first matching row is used.
                Query = (string)set.Tables[0].Rows[0]["Query"];
                return true;
            }
            finally
            {
                if (set != null)
                {
                    set.Dispose();
                }
            }
        }

        /// <summary>
        /// This is just to use an assembly with an embedded item.
        /// </summary>
        /// <param name="assemblyName">Name of the assembly. i.e [Phoenix.Log]</param>
        /// <param name="fileName">The file path in the assembly. i.e [Resources.File.txt]</param>
        /// <returns></returns>
        private static Stream GetEmbeddedFile(string assemblyName, string fileName)
        {
            if (assemblyName == null || string.IsNullOrEmpty(fileName))
            {
                string arg = assemblyName == null ? "assemblyName" : "fileName";
                throw new ArgumentNullException(arg, string.Format("Impossible to have the embedded item because of bad arguments."));
            }
            // The manifest resource name is the assembly name followed by the path with dots, for
            // example "Phoenix.Log.Resources.db.sql".
            Assembly assembly = Assembly.Load(assemblyName);
            Stream stream;
            if ((stream = assembly.GetManifestResourceStream(assemblyName + "." + fileName)) == null)
            {
                throw new ArgumentNullException("fileName", string.Format("Could not locate embedded resource '{0}' in assembly '{1}'", fileName, assemblyName));
            }

            return stream;
        }

        #endregion

        /// <summary>
        /// Throws when nothing is loaded. Each argument is bound to the command as the parameter
        /// of its name, so Query is left exactly as it was loaded; a null value is bound as NULL.
        /// </summary>
        private void SetArguments(SQLiteCommand command)
        {
            if (string.IsNullOrEmpty(Query))
            {
                throw new LogException("This instance is not loaded. Please load a stored procedure before executing the query!");
            }

            foreach (KeyValuePair<string, string> argument in Arguments)
            {
                command.Parameters.AddWithValue("@" + argument.Key, argument.Value);
            }
        }

        #endregion
    }
}
