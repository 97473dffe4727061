// Stand-in for the Access engine (Microsoft ACE or Jet through System.Data.OleDb), which cannot be
// had here: the same class names, with only the members that Convertor calls, opening the file
// named by the connection string's Data Source as a SQLite database through System.Data.SQLite and
// running the same queries there. The Provider keyword is ignored by SQLite.
using System.Data.SQLite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection
    {
        public OleDbConnection(string connectionString)
        {
            Connection = new SQLiteConnection(connectionString);
        }

        internal SQLiteConnection Connection { get; private set; }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    public sealed class OleDbCommand
    {
        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            Command = new SQLiteCommand(commandText, connection.Connection);
        }

        internal SQLiteCommand Command { get; private set; }
    }

    public sealed class OleDbDataAdapter
    {
        private readonly SQLiteDataAdapter adapter;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            adapter = new SQLiteDataAdapter(selectCommand.Command);
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return adapter.Fill(dataSet, srcTable);
        }
    }
}
