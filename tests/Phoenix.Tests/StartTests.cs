/*
 * Runs start-up checks of the data layer, each inside a new application domain. InNewDomain runs a
 * delegate there and reads back the value it left in the domain's "result" data slot. One check
 * reads OrmManager.IsOpen before Initialize. The other initialises against a temporary data
 * folder, has four threads ask the RepositoryFactory for a repository at the same moment, counts
 * the failures and cleans up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Phoenix.Model.Bll.Interface;
using Phoenix.Model.Dal;
using Phoenix.Model.Dal.Helpers;
using Xunit;

namespace Phoenix.Tests
{
    /// <summary>
    /// What a program meets at its start, each run in a new application domain where the data
    /// layer has not been touched yet.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// The delegate runs in the other domain, so its result comes back through the domain's
        /// "result" data slot. The finally block unloads the domain even when the callback throws.
        /// </summary>
        private static object InNewDomain(CrossAppDomainDelegate start)
        {
            // Copying the current setup information lets the new domain load the same assemblies
            // and configuration as the test domain.
            AppDomain domain = AppDomain.CreateDomain("start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(start);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void TheSessionIsNotOpenBeforeInitialize()
        {
            // The boxed false set in the new domain is compared with false; no Initialize call
            // happens before the read.
            Assert.Equal(false, InNewDomain(() => AppDomain.CurrentDomain.SetData("result", OrmManager.IsOpen)));
        }

        [Fact]
        public void FirstRepositoryRequestsAtOnceAllResolve()
        {
            Assert.Equal(0, InNewDomain(() =>
            {
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                Directory.CreateDirectory(folder);
                // "DataDirectory" is the value ADO.NET substitutes for |DataDirectory| in
                // connection strings, so the database is created in this new empty folder.
                AppDomain.CurrentDomain.SetData("DataDirectory", folder);
                OrmManager.Initialize();
                var failures = new List<Exception>();
                // The barrier holds all four threads until each has arrived, so their first
                // repository requests start together.
                var barrier = new Barrier(4);
                var threads = Enumerable.Range(0, 4).Select(i => new Thread(() =>
                {
                    barrier.SignalAndWait();
                    try
                    {
                        RepositoryFactory.Get<IMeetingRepository>();
                    }
                    catch (Exception ex)
                    {
                        // Several threads can fail at once and List is not thread-safe, so
                        // additions are made under a lock.
                        lock (failures) failures.Add(ex);
                    }
                })).ToList();
                threads.ForEach(thread => thread.Start());
                threads.ForEach(thread => thread.Join());
                try
                {
                    // This runs after every thread has joined, so no lock is needed; it checks
                    // that another repository still resolves after the concurrent requests.
                    RepositoryFactory.Get<IWorkMeetingRepository>();
                }
                catch (Exception ex)
                {
                    failures.Add(ex);
                }
                // The session and factory are closed before the folder is deleted, which releases
                // the database files the delete needs.
                OrmManager.Session.Close();
                OrmManager.Factory.Close();
                Directory.Delete(folder, true);
                AppDomain.CurrentDomain.SetData("result", failures.Count);
            }));
        }
    }
}
