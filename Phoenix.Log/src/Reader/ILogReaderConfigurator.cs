namespace Phoenix.Log.Reader
{
    /// <summary>
    /// A simple repository to store an SQL query.
    /// </summary>
    public interface ILogReaderConfigurator
    {
        /// <summary>
        /// Keys map to SQL query text, and GetKey returns the value stored for a key.
        /// </summary>
        void Add(string key, string value);

        bool ContainsKey(string key);

        string GetKey(string key);

        bool Remove(string key);

        void Update(string key, string newValue);
    }
}
