using System;
using NHibernate;
using Phoenix.Contracts;

namespace Phoenix.Model.Dal.Helpers
{
	/// <summary>
	/// Holds one shared session for the whole process; Configure must run before Session is read.
	/// </summary>
	public static class ORMSessionManager
	{
        /// <summary>
        /// nHibernate session
        /// </summary>
        private static ISession session;

        /// <summary>
        /// Get a value indicating if the current session is open
        /// </summary>
        public static bool IsOpen
        {
            get { return session != null && session.IsOpen; }
        }

        /// <summary>
        /// Get the current session or create it if in doesn't yet exist
        /// </summary>
        public static ISession Session
        {
            // Never opens a session lazily, despite the summary; an unset session throws instead.
            get
            {
                // Raise an exception if the session manager was not correctly loaded
                if (session == null)
                    throw new InvalidOperationException("Please load the nHibernate SessionManager before using it!");

                // Returns the current session
                return session;
            }
        }

        /// <summary>
        /// Close the current session
        /// (only if the current session is open)
        /// </summary>
        public static void CloseSession()
        {
            // Reading Session already throws if it is unset, so this first check never sees null.
            Contract.Requires(Session != null, "Impossible to close the session, it is 'null'!");
            // Flush before Close so that pending changes reach the database; closing alone would
            // drop them.
            Contract.Requires(Session.IsOpen, "Impossible to close the session, it is not open!");

            //effectue les changements
            Session.Flush();

            // Close the current session
            Session.Close();
        }

        /// <summary>
        /// configure la session
        /// </summary>
        public static void Configure()
        {
            NHibernate.Cfg.Configuration configuration = new NHibernate.Cfg.Configuration();
            configuration.Configure().AddAssembly("Phoenix.Model.DAL");

            // build a session factory ready to deliver db sessions
            ISessionFactory sessionFactory = configuration.BuildSessionFactory();
            // Replaces any earlier session without closing it, so calling Configure twice leaves
            // the old one open.
            session = sessionFactory.OpenSession();
        }
    }
}
