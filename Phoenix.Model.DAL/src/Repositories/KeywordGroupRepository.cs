using System;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// Defines IKeywordGroup repository for data management.
    /// </summary> 
    public class KeywordGroupRepository : Repository<KeywordGroup>, IKeywordGroupRepository
    {
        /// <summary>
        /// Initializes a new instance of <code>KeywordGroupRepository</code>.
        /// </summary>
        public KeywordGroupRepository()
            : base("KeywordGroup", "Title")
        {
        }

        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(KeywordGroup item)
        {
            // Keyword groups are never reported as referenced.
            return false;
        }

        [Obsolete("/!\\ For testing purpose /!\\")]
        public void RemoveAll()
        {
            // Deletes go through the session without a transaction or flush, so they reach the
            // database only at the next flush.
            foreach (var keywordGroup in GetAllRows())
                Session.Delete(keywordGroup);
        }
    }
}
