using System;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// Defines repository operations for database data management.
    /// </summary>
    public class DatabaseRepository : Repository<Database>, IDatabaseRepository
    {
        /// <summary>
        /// Initializes an instance of type <code>DatabaseRepository</code>.
        /// </summary>
        public DatabaseRepository()
            : base("Database", "Id")
        { }

        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(Database item)
        {
            // Databases are never reported as referenced, so delete checks always pass.
            return false;
        }
    }
}
