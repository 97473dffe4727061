namespace Phoenix.S2P.Helpers
{
    /// <summary>
    /// A converted item beside its id in the source database.
    /// </summary>
    public class Tuple<T>
    {
        public Tuple(int id, T value)
        {
            ID = id;
            Value = value;
        }

        public int ID { get; private set; }

        public T Value { get; private set; }
    }
}
