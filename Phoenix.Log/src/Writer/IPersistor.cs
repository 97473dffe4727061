using System.Collections.Generic;
using System.Data;

namespace Phoenix.Log.Writer
{
    /// <summary>
    /// Defines a persistent layer that handles datastore requests.
    /// </summary>
    public interface IPersistor
    {
        /// <summary>
        /// Gets the list of arguments.
        /// </summary>
        Dictionary<string, string> Arguments { get; }

        /// <summary>
        /// Gets the current query.
        /// </summary>
        string Query { get; }

        /// <summary>
        /// Execute a nonquery to the current query.
        /// </summary>
        /// <returns>Return true if the query has impacted the datastore, else false.</returns>
        bool ExecuteNonQuery();

        /// <summary>
        /// Execute a query and return a Dataset.
        /// </summary>
        /// <returns>A Dataset from a data store.</returns>
        DataSet ExecuteQuery();

        /// <summary>
        /// Execute the current query with having only 1 value as return after execution.
        /// </summary>
        /// <returns>The resulting value from the execution. It can be any type.</returns>
        object ExecuteScalar();

        /// <summary>
        /// Load a stored procedure to the instance of the persistor.
        /// </summary>
        /// <param name="storedProcedureName">The name of the method to get.</param>
        /// <returns>True or False if the stored procedure has been retrieved.</returns>
        bool LoadStoredProcedure(string storedProcedureName);
    }
}
