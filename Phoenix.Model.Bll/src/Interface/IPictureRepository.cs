/*
 * Picture repository that adds lookup by a long identifier.
 */
using System;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IPictureRepository : IRepository<Picture>, IDisposable
    {
        Picture GetById(long id);
    }
}
