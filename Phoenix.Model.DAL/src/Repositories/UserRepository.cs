/*
 * Repository for User entities that can return the user flagged as default and never reports a
 * user as referenced.
 */
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;
using NHibernate.Linq;
using System.Linq;

namespace Phoenix.Model.Dal.Repositories
{
    public class UserRepository : Repository<User>, IUserRepository
    {
        public UserRepository()
            : base("User", "LastName")
        {
        }

        #region IUserRepository Members

        /// <summary>
        /// Returns the user set as default in the repository
        /// </summary>
        public User GetDefaultUser()
        {
            // Returns the first user with IsDefault set, or null when none is. With several
            // flagged users, no ordering decides which is returned.
            return Session.Linq<User>()
                .Where(u => u.IsDefault == true)
                .FirstOrDefault();
        }

        #endregion

        /// <summary>
        /// Always false, so a user is never reported as referenced.
        /// </summary>
        public override bool IsReferenced(User item)
        {
            return false;
        }
    }
}
