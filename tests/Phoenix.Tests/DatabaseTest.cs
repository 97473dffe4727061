using System;
using System.IO;
using Phoenix.Model.Dal.Helpers;

namespace Phoenix.Tests
{
    /// <summary>
    /// Opens the data layer as a program does, on a fresh database file of its own.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        protected DatabaseTest()
        {
            Directory.CreateDirectory(Folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            OrmManager.Initialize();
        }

        /// <summary>
        /// Flushes and closes the session, then opens a new one on the same file, so that what
        /// follows is read from the database.
        /// </summary>
        protected void Reopen()
        {
            OrmManager.CloseSession();
            OrmManager.Factory.Close();
            OrmManager.Initialize();
        }

        public void Dispose()
        {
            OrmManager.Session.Close();
            OrmManager.Factory.Close();
            AppDomain.CurrentDomain.SetData("DataDirectory", null);
            Directory.Delete(Folder, true);
        }
    }
}
