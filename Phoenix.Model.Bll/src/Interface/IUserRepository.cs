/*
 * User repository that adds GetDefaultUser, which returns one User and takes no arguments.
 */
using System;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IUserRepository : IRepository<User>, IDisposable
    {
        User GetDefaultUser();
    }
}
