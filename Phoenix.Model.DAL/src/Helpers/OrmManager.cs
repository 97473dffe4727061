using System;
using NHibernate;
using NHibernate.Cfg;
using Phoenix.Contracts;

namespace Phoenix.Model.Dal.Helpers
{
    /// <summary>
    /// Holds one process-wide session; every repository built after Initialize shares it, so
    /// closing or disposing it affects all of them.
    /// </summary>
    public static class OrmManager
    {
        #region Private fields

        private static ISession _session;
        private static ISessionFactory _factory;

        #endregion

        /// <summary>
        /// Gets or sets the factory used to create sessions.
        /// </summary>
        public static ISessionFactory Factory { get { return _factory; } set { _factory = value; } }

        /// <summary>
        /// States if the session is currently opened or not.
        /// </summary>
        public static bool IsOpen
        {
            get { return _session != null && _session.IsOpen; }
        }

        /// <summary>
        /// Gets the current session.
        /// </summary>
        public static ISession Session
        {
            get
            {
                // Initialize must run first; until then every access to Session throws instead of
                // returning null, while IsOpen is false.
                if (_session == null)
                    throw new InvalidOperationException(
                        "Please load the nHibernate SessionManager before using it!");

                return _session;
            }
        }

        /// <summary>
        /// Closes the current session.
        /// </summary>
        public static void CloseSession()
        {
            Assert.IsTrue(Session != null, "Impossible to close the session, it is 'null'!");
            Assert.IsTrue(Session.IsOpen, "Impossible to close the session, it is not open!");

            // Flushing before closing writes out pending changes that would otherwise be lost with
            // the session.
            Session.Flush();
            Session.Close();
        }

        /// <summary>
        /// Builds the session factory and opens the current session.
        /// </summary>
        public static void Initialize()
        {
            var cfg = new Configuration();
            // Mappings are loaded from the DAL assembly by name, so renaming that assembly breaks
            // configuration.
            cfg.Configure().AddAssembly("Phoenix.Model.DAL");
            Factory = cfg.BuildSessionFactory();
            // Calling this again replaces the shared session; repositories created earlier keep
            // the old one.
            _session = Factory.OpenSession();
        }
    }
}
