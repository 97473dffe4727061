using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace Phoenix.Translation
{
    /// <summary>
    /// Opens a fresh connection for every call, so no connection or state is held between
    /// operations.
    /// </summary>
    public class SQLiteRepository : IRepository
    {
        string connectionString = string.Empty;

        #region Constructors

        /// <summary>
        /// Create a new instance of a SQLite Repository with the specified connection string in the configuration file.
        /// </summary>
        protected SQLiteRepository()
	    {
            // Reads the connection string named "Translation" from the application configuration
            // file.
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["Translation"];

            if (settings == null)
            {
                // A missing "Translation" entry fails construction here rather than at the first
                // query.
                throw new ConfigurationErrorsException("Impossible to access the configuration file for the translator!");
            }

            this.connectionString = settings.ConnectionString;
	    }

        /// <summary>
        /// Create a new instance of a SQLite repository with the specified database file path.
        /// </summary>
        /// <param name="dbpath">Path for the database file!</param>
        protected SQLiteRepository(string dbpath)
        {
            // The path is inserted verbatim into the connection string, so a path containing ';'
            // would add extra connection settings.
            this.connectionString = string.Format("Data Source={0};Version=3;", dbpath);
        }
        
        #endregion

        /// <summary>
        /// Create a new instance of SQLite Repository with the specified connection string in the configuration file.
        /// </summary>
        /// <returns>Translation Repository instance.</returns>
        public static SQLiteRepository Create()
        {
            return new SQLiteRepository();
        }

        /// <summary>
        /// Create a new instance of a SQLite repository with the specified database file path.
        /// </summary>
        /// <param name="path">Path for the database file.</param>
        /// <returns>Translation Repository instance.</returns>
        public static SQLiteRepository Create(string path)
        {
            return new SQLiteRepository(path);
        }
        
        /// <summary>
        /// Calculate the amount of words currently in the translation repository.
        /// </summary>
        /// <returns>Amount of words in the translation repository.</returns>
        public Int64 CalculateCount()
        {
            string cmdString = "SELECT COUNT(*) FROM BaseText;";
            // COUNT(*) comes back from SQLite as a 64-bit integer, so the cast matches what the
            // query returns.
            return (Int64)this.QueryScalarDatabase(cmdString);
        }

        /// <summary>
        /// Check if the specified string exists in the translation repository.
        /// </summary>
        /// <param name="keyToCheck">Value to be checked in the translation repository.</param>
        /// <returns>True if the string key exists, false otherwise.</returns>
        public bool ExistInRepository(String keyToCheck)
        {
            // LIKE compares case-insensitively for ASCII in SQLite and treats '%' and '_' in the
            // key as wildcards, so this can report matches that are not exact.
            string cmdString = "SELECT COUNT(*) FROM BaseText WHERE value LIKE @key;";
            // A null key is sent as an empty string, so the parameter always has a value.
            object result = this.QueryScalarDatabase(cmdString, new SQLiteParameter("@key", keyToCheck ?? string.Empty));

            // The type check keeps a null or non-integer result from throwing; both count as "not
            // present".
            return result is Int64 && ((Int64)result) > 0;
        }

        /// <summary>
        /// Get all translations available in the translation repository.
        /// </summary>
        /// <returns>Dictionary with all the translations.</returns>
        public Dictionary<String, String> GetTranslations()
        {
            // Get all the data from the database.
            using (DataSet data = this.QueryDatabase("SELECT * FROM Translations;"))
            {
                // Create the new dictionary
                Dictionary<String, String> translations = new Dictionary<String, String>();

                // An empty DataSet yields an empty dictionary, which Translate treats as "not
                // loaded yet" and reloads.
                if (data.Tables.Count == 0)
                {
                    return translations;
                }

                // Fill the dictionary.
                String translatedValue;

                foreach (DataRow row in data.Tables[0].Rows)
                {
                    // Rows without a translation map to their own base text, so untranslated
                    // phrases still count as known.
                    translatedValue = row["TranslatedValue"].Equals(DBNull.Value) ? (String)row["Value"] : (String)row["TranslatedValue"];
                    // Keys are lower-cased to match the lower-cased lookup in Translate; two
                    // values differing only by case throw on Add as duplicate keys.
                    translations.Add(((String)row["Value"]).ToLower(), translatedValue);
                }

                // Return the dictionary
                return translations;
            }
        }

        /// <summary>
        /// Inserts a new base phrase in the repository to be translated by the translation service later.
        /// </summary>
        /// <param name="phrase">Phrase to be inserted in the base.</param>
        public void InsertNewPhrase(String phrase)
        {
            if (string.IsNullOrEmpty(phrase))
            {
                // Empty and null phrases are rejected before any database access.
                throw new ArgumentException("Please insert a not null or empty phrase in the dictionary!", "phrase");
            }

            string cmdString = "INSERT INTO BaseText (Value) VALUES (@phrase);";
            this.NonQueryDatabase(cmdString, new SQLiteParameter("@phrase", phrase));
        }

        /// <summary>
        /// Set the language to be used in the translation service.
        /// </summary>
        /// <param name="language">Language to be set to the translation service.</param>
        public void SetLanguage(Language language)
        {
            // The enum name, for example "EN" for Language.EN, is matched against Abreviation;
            // that row is made active and every other row inactive.
            string cmdString = "UPDATE Language SET isActive = (Abreviation = @language);";
            this.NonQueryDatabase(cmdString, new SQLiteParameter("@language", language.ToString()));
        }

        int NonQueryDatabase(string query, params SQLiteParameter[] parameters)
        {
            int numRows = 0;

            using(SQLiteConnection connection = new SQLiteConnection(this.connectionString))
            {
                // Create a new command for our connection.
                using (SQLiteCommand instructionCommand = new SQLiteCommand(connection))
                {
                    // Set command text to the corresponding query string.
                    // And set the type of command to be the text type.
                    instructionCommand.CommandType = CommandType.Text;
                    instructionCommand.CommandText = query;
                    // The params array is empty when no parameters are given, so AddRange adds
                    // nothing.
                    instructionCommand.Parameters.AddRange(parameters);

                    // Open connection to execute the command.
                    connection.Open();

                    // Execute the command.
                    numRows = instructionCommand.ExecuteNonQuery();

                    // Close connection after command execution.
                    connection.Close();  
                }
            }
            
            return numRows;
        }

        DataSet QueryDatabase(string query)
        {
            DataSet dataset = new DataSet();
            
            using (SQLiteConnection connection = new SQLiteConnection(this.connectionString))
            {
                using (SQLiteCommand instructionCommand = new SQLiteCommand(connection))
                {
                    // Set command text to the corresponding query string.
                    // And set the type of command to be the text type.
                    instructionCommand.CommandType = CommandType.Text;
                    instructionCommand.CommandText = query;

                    // The adapter is not disposed here; the connection and command are released by
                    // the enclosing using blocks.
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(instructionCommand);
                    
                    // Use adapter for filling the requested information.
                    // This action opens and closes the connection automatically.
                    adapter.Fill(dataset);
                }
            }

            return dataset;
        }

        object QueryScalarDatabase(string query, params SQLiteParameter[] parameters)
        {
            using(SQLiteConnection connection = new SQLiteConnection(this.connectionString))
            {
                // Create a new command for our connection.
                using (SQLiteCommand instructionCommand = new SQLiteCommand(connection))
                {
                    // Set command text to the corresponding query string.
                    // And set the type of command to be the text type.
                    instructionCommand.CommandType = CommandType.Text;
                    instructionCommand.CommandText = query;
                    instructionCommand.Parameters.AddRange(parameters);

                    // Open connection to execute the command.
                    connection.Open();

                    // Execute the command and get the result.
                    object result = instructionCommand.ExecuteScalar();

                    // Close connection after command execution.
                    connection.Close();

                    // Return the result of the query.
                    return result;
                }
            }
        }
    }
}
