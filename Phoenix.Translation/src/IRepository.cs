using System;
using System.Collections.Generic;

namespace Phoenix.Translation
{
    /// <summary>
    /// Source of translations and language selection for Translator; implementations are called on
    /// each Translate miss, so they should respond quickly.
    /// </summary>
    public interface IRepository
    {
        /// <summary>
        /// Gets all the translations in the repository.
        /// </summary>
        /// <returns>All the translations in the repository.</returns>
        Dictionary<String, String> GetTranslations();

        /// <summary>
        /// Insert a new phrase in the repository to be read later by the translator service.
        /// </summary>
        /// <param name="phrase">Phrase to be inserted.</param>
        void InsertNewPhrase(String phrase);

        /// <summary>
        /// Set the current language to be used by the translation service.
        /// </summary>
        /// <param name="language">Language to be used by the translation service.</param>
        void SetLanguage(Language language);

        /// <summary>
        /// Calculates the amount of words currently in the translation repository.
        /// </summary>
        /// <returns>Amount of words currently in the translation repository.</returns>
        Int64 CalculateCount();

        /// <summary>
        /// Checks if the key is present in the Repository.
        /// </summary>
        /// <param name="keyToCheck">Key to check in the repository</param>
        /// <returns>True if the key exists, false otherwise.</returns>
        bool ExistInRepository(String keyToCheck);
    }
}
