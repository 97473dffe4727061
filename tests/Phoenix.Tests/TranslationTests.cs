/*
 * Tests the translation layer against a temporary SQLite file that each test instance builds for
 * itself. The constructor creates the schema from Translator.GetDDL(), stores one base text with
 * French and English translations, opens the repository and loads it into Translator in French.
 * Dispose turns translation back on and deletes the file. The tests cover language switching,
 * storing new phrases, falling back when no translation exists, bad format strings, disabled
 * translation and a missing connection string.
 */
using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using Phoenix.Translation;
using Xunit;

namespace Phoenix.Tests
{
    public class TranslationTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance, because xUnit builds one instance per test, so every test
        /// gets its own database file.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".translation.db");
        private readonly SQLiteRepository repository;

        public TranslationTests()
        {
            // The schema is created before any insert. The base text is the first row of an empty
            // table, which is why the translations can use the id 1.
            Execute(Translator.GetDDL());
            Execute("INSERT INTO BaseText (Value) VALUES (@value)", "Hello {0}");
            Execute("INSERT INTO TranslatedText (fk_BaseText, fk_Language, Value) VALUES (1, @language, @value)", (int)Language.FR, "Bonjour {0}");
            Execute("INSERT INTO TranslatedText (fk_BaseText, fk_Language, Value) VALUES (1, @language, @value)", (int)Language.EN, "Hi {0}");
            // The repository is opened only after the rows exist, so Translator.Load reads them.
            repository = SQLiteRepository.Create(path);
            Translator.Load(repository, Language.FR);
        }

        public void Dispose()
        {
            // Translator.Enabled is static and one test turns it off, so it is turned back on here
            // before the next test runs.
            Translator.Enabled = true;
            File.Delete(path);
        }

        private void Execute(string sql, params object[] values)
        {
            using (var connection = new SQLiteConnection("Data Source=" + path))
            using (var command = new SQLiteCommand(sql, connection))
            {
                // The number of values decides the binding: two bind @language then @value, one
                // binds only @value, and none, as for the DDL, binds nothing.
                if (values.Length == 2)
                {
                    command.Parameters.AddWithValue("@language", values[0]);
                    command.Parameters.AddWithValue("@value", values[1]);
                }
                else if (values.Length == 1)
                {
                    command.Parameters.AddWithValue("@value", values[0]);
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void TranslatesInTheActiveLanguageAndSwitches()
        {
            Assert.Equal("Bonjour Bob", "Hello {0}".Translate("Bob"));
            Translator.SetLanguage(Language.EN);
            // The lowercase "hello {0}" still finds the stored "Hello {0}", so the lookup ignores
            // case.
            Assert.Equal("Hi Bob", "hello {0}".Translate("Bob"));
            Translator.SetLanguage(Language.FR);
            Assert.Equal("Bonjour Bob", "Hello {0}".Translate("Bob"));
            // Lookups of a known text add no base text, so the count stays at the single row
            // inserted in the constructor.
            Assert.Equal(1, repository.CalculateCount());
        }

        [Fact]
        public void ANewPhraseIsStoredOnceAndComesBackAsItself()
        {
            // An unknown text is returned untranslated but formatted; asking twice stores it once,
            // giving 2 rows.
            Assert.Equal("New 1", "New {0}".Translate(1));
            Assert.Equal("New 2", "New {0}".Translate(2));
            Assert.Equal(2, repository.CalculateCount());
            // The new phrase is found even when asked for in lowercase.
            Assert.True(repository.ExistInRepository("new {0}"));
        }

        [Fact]
        public void ABaseTextWithoutTranslationFallsBackToItself()
        {
            // Spanish has no translation row, so the base text itself is formatted.
            Translator.SetLanguage(Language.ES);
            Assert.Equal("Hello Bob", "Hello {0}".Translate("Bob"));
        }

        [Fact]
        public void ABadFormatStringThrowsFormatException()
        {
            // The unclosed placeholder makes the formatting throw FormatException.
            Assert.Throws<FormatException>(() => "Bad {0".Translate(1));
        }

        [Fact]
        public void DisabledTranslationOnlyFormats()
        {
            Translator.Enabled = false;
            Assert.Equal("Hello Bob", "Hello {0}".Translate("Bob"));
            Assert.Equal("Unseen", "Unseen".Translate());
            // With translation off, "Unseen" is only formatted and is not stored, so the count
            // stays 1.
            Assert.Equal(1, repository.CalculateCount());
        }

        [Fact]
        public void CreateWithoutTheTranslationConnectionStringFails()
        {
            // The test expects the parameterless Create to fail with ConfigurationErrorsException
            // under this test run's configuration.
            Assert.Throws<ConfigurationErrorsException>(() => SQLiteRepository.Create());
        }
    }
}
