using System;
using Phoenix.Translation;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace Phoenix.Translation
{
    /// <summary>
    /// Translator static class, that has its implementation achieved through the method extension concept!
    /// In other words, the Translate() method can be used by any string and be used.
    /// </summary>
    public static class Translator
    {
        private static Dictionary<String, String> dictionary;
        private static IRepository repository;
        private static Boolean enabled = true;
        private static Language? language = null;
        private static Stopwatch stopWatch = new Stopwatch();

        #region Public Properties

        /// <summary>
        /// Get or set if system is enabled or not.
        /// </summary>
        public static bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public static Int64 TimeToLoad { get; private set; }

        #endregion

        #region Public Methods

        public static String GetDDL()
        {
            Assembly thisAssembly = typeof(Translator).Assembly;
            
            string assemblyName = thisAssembly.GetName().Name;
            string resourceName = "Resources.Translation.db.sql";

            // The embedded resource name is the assembly name followed by the resource path, e.g.
            // "<assembly>.Resources.Translation.db.sql".
            Assembly resourceAssembly = Assembly.Load(assemblyName);
            using (Stream stream = resourceAssembly.GetManifestResourceStream(assemblyName + "." + resourceName))
            {
                // Throw an IOException if the resource is not found.
                if (stream == null)
                {
                    throw new System.IO.IOException("Could not locate embedded resource '" + resourceName + "' in assembly '" + assemblyName + "'");
                }

                // Not inside the using statement because the StreamReader also
                // owns the stream.
                StreamReader reader = new StreamReader(stream);

                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Initializes the Translator using the specified repository, but only if the system is not loaded.
        /// </summary>
        /// <param name="translationRepository">Repository to get the words from.</param>
        public static void LazyLoad(IRepository translationRepository)
        {
            LazyLoad(translationRepository, null);
        }

        /// <summary>
        /// Initializes the Translator using the specified repository with the specified language, but only if the system is not loaded.
        /// </summary>
        /// <param name="translationRepository">Repository to get the words and languages from.</param>
        /// <param name="language">Language to be used for translation.</param>
        public static void LazyLoad(IRepository translationRepository, Language? language)
        {
            // Loading happens only once per process: after any successful Load, repository is
            // non-null and this does nothing.
            if (repository == null)
            {
                Load(translationRepository, language);
            }
        }

        /// <summary>
        /// Initializes the Translator using the specified repository.
        /// </summary>
        /// <param name="translationRepository">Repository to get the words from.</param>
        public static void Load(IRepository translationRepository)
        {
            Load(translationRepository, null);
        }

        /// <summary>
        /// Initializes the Translator using the specified repository with the specified language.
        /// </summary>
        /// <param name="translationRepository">Repository to get the words and languages from.</param>
        /// <param name="languageToSet">Language to be used for translation.</param>
        public static void Load(IRepository translationRepository, Language? languageToSet)
        {
            if (translationRepository == null)
            {
                // Checked before the stopwatch and state are touched, so a failed call leaves the
                // previous repository in place.
                throw new ArgumentException("The translation repository shouldn't be null!", "translationRepository");
            }

            // Reset before Start so TimeToLoad measures only this load and not earlier ones.
            stopWatch.Reset();
            stopWatch.Start();

            // Sets the repository
            repository = translationRepository;

            // Sets the language to use.
            if (languageToSet != null)
            {
                language = languageToSet;
                // A null language leaves both the stored language and the repository's active
                // language unchanged.
                translationRepository.SetLanguage(language.Value);
            }

            // Populate the dictionary with the preloaded words.
            dictionary = repository.GetTranslations();

            stopWatch.Stop();

            TimeToLoad = stopWatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Set the language in use by the translator.
        /// </summary>
        /// <param name="languageToSet">Language to use in the translations.</param>
        public static void SetLanguage(Language languageToSet)
        {
            // Requires an earlier Load, since changing the language reloads from the current
            // repository.
            if (repository == null)
            {
                String errorMessage = "The translator does not have any configured repository, impossible to set the language to the translator!";
                throw new ArgumentNullException("languageToSet", errorMessage);
            }

            language = languageToSet;
            // Reloads the whole dictionary so translations for the new language replace the old
            // ones.
            Load(repository, languageToSet);
        }

        /// <summary>
        /// Translate the string using the Translator library.
        /// </summary>
        /// <param name="format">String to be translated.</param>
        /// <param name="args">Optional arguments for translation.</param>
        /// <returns>The application translation if exists! Returns the same text otherwise.</returns>
        public static String Translate(this String format, params Object[] args)
        {
            if (Enabled)
            {
                // Before Load the text is only formatted, and nothing is looked up or recorded.
                if (dictionary == null || repository == null)
                {
                    return CheckAndFormat(format, args);
                }

                // Lookups are case-insensitive because dictionary keys are stored lower-cased.
                String key = format.ToLower();

                // Check if dictionary is loaded yet.
                if (dictionary == null || dictionary.Count == 0)
                {
                    // An empty dictionary is refetched on every call until the repository returns
                    // at least one row.
                    dictionary = repository.GetTranslations();
                }

                // Check if the key is in the dictionary, otherwise add in the database to be translated later.
                if (!dictionary.ContainsKey(key))
                {
                    // If the translation does not exist in the dictionary, but exists in the base, then it is not a new text.
                    if (!repository.ExistInRepository(key))
                    {
                        // New phrases are inserted with their original casing and are not added to
                        // the in-memory dictionary, so the repository is queried again on every
                        // later call until a reload.
                        InsertNewTranslation(format);
                    }

                    return CheckAndFormat(format, args);
                }

                // The translated text becomes the format string, so it must keep the same
                // placeholders as the source.
                format = dictionary[key];

                return CheckAndFormat(format, args);
            }

            // When disabled, the text is formatted without lookup; format exceptions here are not
            // wrapped.
            return String.Format(format, args);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Operates the string formatting so that we have the exceptions specified for the regular String.Format method.
        /// </summary>
        /// <param name="format">String to be formatted.</param>
        /// <param name="args">Arguments for the formatting.</param>
        /// <returns>The formatted string.</returns>
        private static String CheckAndFormat(String format, Object[] args)
        {
            try
            {
                return String.Format(format, args);
            }
            catch (ArgumentNullException exception)
            {
                // Message and inner exception are passed to the (string, Exception) overload.
                String message = String.Format("The specified argument '{0}' is null and the translation is impossible!", exception.ParamName);

                throw new ArgumentNullException(message, exception);
            }
            catch (FormatException exception)
            {
                // The message includes the format string that failed, which may be the translated
                // text rather than the caller's original.
                String message = String.Format("Impossible to format the string '{0}' for translation! Check the string to format.", format);

                throw new FormatException(message, exception);
            }
        }

        /// <summary>
        /// Inserts a new string in the base to be translated later.
        /// </summary>
        /// <param name="key">Key to be inserted in the database.</param>
        private static void InsertNewTranslation(String key)
        {
            repository.InsertNewPhrase(key);
        }

        #endregion
    }
}
