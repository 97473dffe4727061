using System;

namespace Phoenix.Log
{
    /// <summary>
    /// A log row: a new row gets a new key and the time of its instantiation.
    /// </summary>
    public class Row : IRow
    {
        #region Ctor(s)

        public Row()
            : this(Guid.NewGuid(), Guid.Empty, DateTime.Now)
        {
        }

        /// <summary>
        /// A row read back from the store, with its stored keys and date.
        /// </summary>
        internal Row(Guid key, Guid baseLogKey, DateTime insertDate)
        {
            Key = key;
            InsertDate = insertDate;
            this.baseLogKey = baseLogKey;
        }

        #endregion

        #region Data members

        private IRow baseLog;

        private Guid baseLogKey;

        #endregion

        #region Properties

        /// <summary>
        /// Setting a base log makes this row its child, one level deeper.
        /// </summary>
        public IRow BaseLog
        {
            get
            {
                return baseLog;
            }
            set
            {
                baseLog = value;
                Deepness = value == null ? 0 : value.Deepness + 1;
            }
        }

        /// <summary>
        /// The key of the base log, or the row's own key when it is the first of a chain.
        /// </summary>
        public Guid BaseLogKey
        {
            get
            {
                if (baseLog != null)
                    return baseLog.Key;
                return baseLogKey == Guid.Empty ? Key : baseLogKey;
            }
        }

        public int Deepness { get; set; }

        public string ExceptionMessage { get; set; }

        public DateTime InsertDate { get; private set; }

        public Guid Key { get; private set; }

        public int LogTypeValue
        {
            get
            {
                return (int)Stamp;
            }
        }

        public string Message { get; set; }

        public string Source { get; set; }

        public string StackTrace { get; set; }

        public Stamp Stamp { get; set; }

        public string Title { get; set; }

        #endregion
    }
}
