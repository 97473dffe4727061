/*
 * Runs the SharpendaII converter end to end on SQLite files in the per-test folder that
 * DatabaseTest provides, then reads the result back through the repositories. Compute wires up
 * both completion events and runs the conversion. Whichever way the run ends, Compute checks that
 * an execution time was logged at Info level. Log events are captured by the single MemoryAppender
 * configured for the test assembly. A successful run is checked field by field; a source without
 * tables must raise ErrorOccured and log SQLite's error as Fatal.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;
using Phoenix.Model.Dal;
using Phoenix.S2P.Helpers;
using Xunit;

namespace Phoenix.Tests
{
    public class ConvertorTests : DatabaseTest
    {
        private readonly MemoryAppender log;

        public ConvertorTests()
        {
            XmlConfigurator.Configure();
            // Single() fails unless the configuration defines exactly one appender, and the cast
            // fails unless that appender is a MemoryAppender.
            log = (MemoryAppender)LogManager.GetRepository(typeof(ConvertorTests).Assembly).GetAppenders().Single();
            // The appender belongs to the log4net repository rather than to this instance, so it
            // is cleared for each test; otherwise events from earlier tests would remain.
            log.Clear();
        }

        private string Compute(string source)
        {
            var convertor = new Convertor(source, Convertor.Type.ACE);
            // raised keeps the name of the last event that fired; null means neither event fired.
            string raised = null;
            convertor.Finished += (sender, e) => raised = "Finished";
            convertor.ErrorOccured += (sender, e) => raised = "ErrorOccured";
            convertor.Compute();
            // This check runs for failed conversions as well as successful ones.
            Assert.Contains(log.GetEvents(), item => item.Level == Level.Info && item.RenderedMessage.StartsWith("Execution time: "));
            return raised;
        }

        [Fact]
        public void ASharpendaDatabaseIsConvertedAndReadBack()
        {
            var source = Path.Combine(Folder, "sharpenda.db");
            // Opening the connection creates the file, and the script then builds the source
            // tables and rows.
            using (var connection = new SQLiteConnection("Data Source=" + source))
            using (var command = new SQLiteCommand(File.ReadAllText("Data/sharpenda.sql"), connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            Assert.Equal("Finished", Compute(source));
            // Reopening makes the assertions below read from the database file instead of objects
            // still held by the session.
            Reopen();

            var patients = RepositoryFactory.Get<IPatientRepository>().Search(new Patient { LastName = "*" });
            Assert.Equal(new[] { "DUPONT", "MARTIN" }, patients.Select(item => item.LastName));
            var jean = patients[0];
            Assert.True(jean.IsMale);
            Assert.Equal("Backache", jean.Reason);
            Assert.Equal("Practice", jean.Practice.Title);
            Assert.Equal("Friendly", jean.Reputation.Title);
            Assert.Equal("Mutual", jean.Insurance.Title);
            // The titles are sorted so the check does not depend on the order in which the doctors
            // come back.
            Assert.Equal(new[] { "General practitioner", "Homeopath" }, jean.Doctors.Select(item => item.Specialisation.Title).OrderBy(title => title));
            Assert.Equal(new[] { "Fiche médicale", "Fiche médicale supplémentaire 1" }, jean.MedicalCards.Select(item => item.Title));
            // The medical card remark is kept as RTF text, with the original note inside it.
            Assert.StartsWith(@"{\rtf", jean.MedicalCards[0].Remark);
            Assert.Contains("Allergic to nuts", jean.MedicalCards[0].Remark);
            Assert.Equal(new DateTime(2020, 1, 2), jean.MedicalCards[0].CreationDate);
            Assert.Equal(new[] { "Checkup", "Follow-up" }, jean.Meetings.Select(item => item.Title).OrderBy(title => title));
            Assert.Equal("Arnica", jean.Prescriptions.Single().Drugs.Single().Title);
            Assert.Equal("Granule", jean.Prescriptions[0].Drugs[0].Type.Title);
            Assert.Equal(new byte[] { 1, 2 }, jean.Pictures.Single().Bitmap);

            // After conversion the second patient has no mail, no insurance and no medical cards,
            // and its last update equals its inscription date.
            var marie = patients[1];
            Assert.Equal("N.A.", marie.Reputation.Title);
            Assert.Equal("Cough", marie.Reason);
            Assert.Null(marie.Mail);
            Assert.Null(marie.Insurance);
            Assert.Equal("Specialist", marie.Doctors.Single().Specialisation.Title);
            Assert.Empty(marie.MedicalCards);
            Assert.Equal(marie.InscriptionDate, marie.LastUpdate);
            Assert.Equal("Aspirin", marie.Prescriptions.Single().Drugs.Single().Title);

            Assert.Equal("Paul", RepositoryFactory.Get<IUserRepository>().GetDefaultUser().FirstName);
            Assert.Single(RepositoryFactory.Get<IPracticeRepository>().GetAllRows());
            // Three work meetings exist in total, while the first patient has two, so at least one
            // belongs to the other patient.
            Assert.Equal(3, RepositoryFactory.Get<IWorkMeetingRepository>().GetAllRows().Count);
        }

        [Fact]
        public void ABrokenSourceRaisesErrorOccuredAndLogsItAsFatal()
        {
            // No empty.db is ever created here, so opening it gives SQLite an empty database and
            // the first query fails with "no such table".
            Assert.Equal("ErrorOccured", Compute(Path.Combine(Folder, "empty.db")));
            Assert.Contains(log.GetEvents(), item => item.Level == Level.Fatal && item.RenderedMessage.Contains("no such table"));
        }
    }
}
