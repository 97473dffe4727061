/*
 * Tests the SQLite log writer and reader against a temporary database file that is unique to each
 * test instance. The constructor builds a root appender on that file and adds it to a Configurator
 * to get a logger. It also builds a reader on the same file through a second persistor. Entries
 * are written through the logger and read back through the reader, so each test checks the round
 * trip. Dispose puts the appender's level back to Debug, since one test raises it, and then
 * deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using Phoenix.Log;
using Phoenix.Log.Reader;
using Phoenix.Log.Writer;
using Xunit;

namespace Phoenix.Tests
{
    public class LogTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log.db");
        private readonly RootAppender appender;
        private readonly ILogger logger;
        private readonly ILogReader reader;

        public LogTests()
        {
#pragma warning disable 618
            appender = (RootAppender)new SQLiteAppenderFactory(new SQLitePersistor(path)).GetAppender(typeof(LogTests));
#pragma warning restore 618
            var configurator = new Configurator();
            configurator.AddAppender(appender);
            logger = configurator.GetLogger(typeof(LogTests));
            // The reader has its own persistor on the same path, so it sees only what the writer
            // has stored in the file.
            reader = new SQLiteLogReaderFactory(new SQLitePersistor(path)).Reader;
        }

        public void Dispose()
        {
            appender.LogLevel = (int)Stamp.Debug;
            File.Delete(path);
        }

        [Fact]
        public void TheConfiguratorsLoggerWritesEveryLevelIntoTheDatabase()
        {
            var error = new InvalidOperationException("it's broken");
            logger.Debug("debug");
            logger.Debug("debug", error);
            logger.Info("info");
            logger.Info("info", error);
            logger.Flag("flag");
            logger.Flag("flag", error);
            logger.Warning("warning");
            logger.Warning("warning", error);
            logger.Error("error");
            logger.Error("error", error);
            logger.Fatal("fatal");
            logger.Fatal("fatal", error);
            logger.Insert(new Row { Stamp = Stamp.Info, Message = "inserted", Title = "Caller" });

            var logs = reader.GetAllLogs();
            // Six levels written twice each, with and without an exception, give 12 rows; the
            // inserted row makes 13.
            Assert.Equal(13, logs.Count);
            foreach (Stamp stamp in Enum.GetValues(typeof(Stamp)))
            {
                // Filtering by this class's name leaves out the inserted row, whose title is
                // "Caller".
                var ofStamp = logs.Where(log => log.Stamp == stamp && log.Title == typeof(LogTests).FullName).ToList();
                Assert.Equal(2, ofStamp.Count);
                Assert.Single(ofStamp, log => log.ExceptionMessage == "it's broken");
                // The plain entry's message is the stamp name in lower case, as the calls above
                // wrote it.
                Assert.Single(ofStamp, log => log.ExceptionMessage == null && log.Message == stamp.ToString().ToLower());
            }
            var inserted = logs.Single(log => log.Message == "inserted");
            // A row without a base log has depth 0 and is its own base log.
            Assert.Equal(0, inserted.Deepness);
            Assert.Equal(inserted.Key, inserted.BaseLogKey);
        }

        [Fact]
        public void TheReaderFindsLogsByIdDateStampAndTitle()
        {
            var before = DateTime.Now.AddSeconds(-1);
            var row = new Row { Stamp = Stamp.Warning, Title = "Title A", Message = "m" };
            logger.Insert(row);
            logger.Insert(new Row { Stamp = Stamp.Error, Title = "Title B" });
            logger.Insert(new Row { Stamp = Stamp.Debug, Title = "Title B" });

            Assert.Equal("Title A", reader.GetLogById(row.Key).Title);
            // Lookup also works with the key as a string, and an unknown key gives null.
            Assert.Equal(row.Key, reader.GetLogById(row.Key.ToString()).Key);
            Assert.Null(reader.GetLogById(Guid.NewGuid()));
            // A window of one second on either side of the inserts catches all three rows.
            Assert.Equal(3, reader.GetLogsBetween(before, DateTime.Now.AddSeconds(1)).Count);
            // The string overload takes dates in "yyyy-MM-dd HH:mm:ss" form; the window from two
            // days to one day ago is empty.
            Assert.Empty(reader.GetLogsBetween(before.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss"), before.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss")));
            Assert.Equal(Stamp.Warning, reader.GetLogsBy(Stamp.Warning).Single().Stamp);
            // The stamp-list overload returns the Warning row and the Error row.
            Assert.Equal(2, reader.GetLogsBy(new[] { Stamp.Warning, Stamp.Error }).Count);
            // Titles come back distinct, so "Title B" appears once although two rows carry it.
            Assert.Equal(new[] { "Title A", "Title B" }, reader.GetTitles());
        }

        [Fact]
        public void TheLogLevelDropsLessSevereStamps()
        {
            // With the level at Warning, the Info entry below is dropped.
            appender.LogLevel = (int)Stamp.Warning;
            logger.Warning("kept");
            logger.Info("dropped");
            Assert.Equal("kept", reader.GetAllLogs().Single().Message);
        }

        [Fact]
        public void AChildRowIsReadBackAsAChildOfItsBaseLog()
        {
            var parent = new Row { Stamp = Stamp.Error, Title = "parent" };
            var child = new Row { Stamp = Stamp.Error, Title = "child", BaseLog = parent };
            logger.Insert(parent);
            logger.Insert(child);

            var children = reader.GetChildren(parent);
            Assert.Equal(child.Key, children.Single().Key);
            // The child is read back at depth 1 with its parent's key as its base log, and it has
            // no children of its own.
            Assert.Equal(1, children[0].Deepness);
            Assert.Equal(parent.Key, children[0].BaseLogKey);
            Assert.Single(reader.GetChildren(parent.Key.ToString()));
            Assert.Empty(reader.GetChildren(child.Key));
        }

        [Fact]
        public void TextFiltersMatchPartOfTheField()
        {
            logger.Error("disk is full", new IOException("no space left"));
            logger.Error("network is down");

            // Message, exception message and title filters all match on part of the field.
            Assert.Equal("disk is full", reader.GetLogsWithMessage("full").Single().Message);
            Assert.Equal("disk is full", reader.GetLogsWithExceptionMessage("space").Single().Message);
            // The title is the sender's full type name, which contains "LogTests".
            Assert.Equal(2, reader.GetLogsWithTitle("LogTests").Count);
            Assert.Empty(reader.GetLogsWithTitle("nothing"));
        }

        [Fact]
        public void StatisticsCountTheLogsAndTheirDates()
        {
            var before = DateTime.Now.AddSeconds(-1);
            logger.Info("one");
            logger.Info("two");
            reader.LoadStatistics();
            // LogCount is unsigned, hence 2u.
            Assert.Equal(2u, reader.LogCount);
            // The oldest entry falls between the start of the test and the newest entry.
            Assert.InRange(reader.OldestLog, before, reader.NewestLog);
            Assert.InRange(reader.NewestLog, reader.OldestLog, DateTime.Now.AddSeconds(1));
        }

        [Fact]
        public void ALoadedQueryTakesNewArgumentValuesAtEachRun()
        {
            logger.Error("it's full");
            logger.Error("it is down");
            var persistor = new SQLitePersistor(path);
            // The named query is loaded once; each run uses the current Value argument, and the
            // first value passes its apostrophe through intact.
            persistor.LoadStoredProcedure("SELECT_LogsOnMessageContains");
            persistor.Arguments["Value"] = "%it's%";
            Assert.Equal("it's full", persistor.ExecuteQuery().Tables[0].Rows[0]["Message"]);
            persistor.Arguments["Value"] = "%down%";
            Assert.Equal("it is down", persistor.ExecuteQuery().Tables[0].Rows[0]["Message"]);
        }

        [Fact]
        public void EachSenderKeepsItsOwnTypeAsTitle()
        {
#pragma warning disable 618
            // A second appender made for another type on the same file must not change the title
            // of entries from this test's appender.
            new SQLiteAppenderFactory(new SQLitePersistor(path)).GetAppender(typeof(Row));
#pragma warning restore 618
            appender.Info("mine");
            Assert.Equal(typeof(LogTests).FullName, reader.GetAllLogs().Single().Title);
        }

        [Fact]
        public void APersistorWithNothingLoadedThrows()
        {
            var persistor = new SQLitePersistor(path);
            // Running with nothing loaded throws a LogException, an unknown query name returns
            // false, and the non-query run then throws as well.
            Assert.Throws<LogException>(() => persistor.ExecuteQuery());
            Assert.False(persistor.LoadStoredProcedure("NOT_THERE"));
            Assert.Throws<LogException>(() => persistor.ExecuteNonQuery());
        }
    }
}
