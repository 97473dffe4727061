/*
 * Walks through each library the way a program would. It stores a patient through the data layer
 * and reads it back, then writes a log line and reads it back with its statistics. It creates the
 * translation database on the first run and translates one phrase in French and in English. When a
 * path is given as the first argument, it converts that SharpendaII database and lists what was
 * imported. The steps share process-wide state, namely the OrmManager session and the translator's
 * loaded language, so OrmManager.Initialize must run before any repository is used.
 */
using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Phoenix.Log.Reader;
using Phoenix.Log.Writer;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;
using Phoenix.Model.Dal;
using Phoenix.Model.Dal.Helpers;
using Phoenix.S2P.Helpers;
using Phoenix.Translation;

namespace Phoenix.Example
{
    /// <summary>
    /// Runs the libraries as a program does. Give it the path of a SharpendaII database to convert it.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // log4net reads its settings from the application configuration here, before any code
            // logs.
            log4net.Config.XmlConfigurator.Configure();

            // The data layer: store a patient with a doctor, then find it again.
            OrmManager.Initialize();
            var patient = new Patient { FirstName = "Jean", LastName = "DUPONT", DateOfBirth = new DateTime(1970, 5, 6) };
            patient.Add(new Doctor { FirstName = "Ann", LastName = "HOUSE", Specialisation = new DoctorType { Title = "GP" } });
            RepositoryFactory.Get<IPatientRepository>().Create(patient);
            var found = RepositoryFactory.Get<IPatientRepository>().GetById(patient.ID);
            // Single() throws unless exactly one doctor comes back, which matches the one doctor
            // added to the patient above.
            Console.WriteLine("Patient {0}: {1}, {2} years old, doctor {3}", found.ID, found.FullName, found.Age, found.Doctors.Single());

            // The log: write through the configurator's logger, read back through the reader.
            var configurator = new Configurator();
            // The appender is added before the first message is written, so the entry on the next
            // line reaches the SQLite store that the reader then opens.
            configurator.AddAppender(new SQLiteAppenderFactory().GetAppender(typeof(Program)));
            configurator.GetLogger(typeof(Program)).Info("Patient " + found.FullName + " stored");
            var reader = new SQLiteLogReaderFactory().Reader;
            // LogCount is only filled by LoadStatistics, so that call has to come before the count
            // is printed; Last() throws if the log is empty.
            reader.LoadStatistics();
            Console.WriteLine("Log: {0} entries, the last: '{1}'", reader.LogCount, reader.GetAllLogs().Last().Message);

            // The translator: create its database, translate a phrase.
            var translation = ConfigurationManager.ConnectionStrings["Translation"].ConnectionString;
            // The database is created and filled only when its file is missing, so later runs
            // reuse the stored rows instead of inserting the phrase again.
            if (!File.Exists(new SQLiteConnectionStringBuilder(translation).DataSource))
            {
                using (var connection = new SQLiteConnection(translation))
                using (var command = new SQLiteCommand(Translator.GetDDL() + "INSERT INTO BaseText (Value) VALUES (@text); INSERT INTO TranslatedText VALUES (1, 0, @french);", connection))
                {
                    // The phrase and its French text are passed as parameters rather than spliced
                    // into the SQL text that follows the schema script.
                    command.Parameters.AddWithValue("@text", "Hello {0}");
                    command.Parameters.AddWithValue("@french", "Bonjour {0}");
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            // French is selected when the translations are loaded, so the next line prints the
            // French text with the first name in place of {0}.
            Translator.Load(SQLiteRepository.Create(), Language.FR);
            Console.WriteLine("Translated (FR): {0}", "Hello {0}".Translate(found.FirstName));
            // No English translation is stored for this phrase, so this line shows what Translate
            // returns in that case.
            Translator.SetLanguage(Language.EN);
            Console.WriteLine("Translated (EN, none stored): {0}", "Hello {0}".Translate(found.FirstName));

            // The converter: a SharpendaII database into this one.
            if (args.Length > 0)
            {
                var convertor = new Convertor(args[0], Convertor.Type.ACE);
                convertor.Finished += (sender, e) => Console.WriteLine("Conversion finished");
                convertor.ErrorOccured += (sender, e) => Console.WriteLine("Conversion failed");
                convertor.Compute();

                // Initialize is called again after the conversion, so the listing below goes
                // through a freshly set up session.
                OrmManager.Initialize();
                // A last name of "*" matches every patient, which the converter test also relies
                // on.
                foreach (var converted in RepositoryFactory.Get<IPatientRepository>().Search(new Patient { LastName = "*" }))
                {
                    Console.WriteLine("  {0}: {1} doctor(s), {2} medical card(s), {3} meeting(s), {4} prescription(s), {5} picture(s)",
                        converted.FullName, converted.Doctors.Length, converted.MedicalCards.Length, converted.Meetings.Length, converted.Prescriptions.Length, converted.Pictures.Length);
                }
            }
        }
    }
}
