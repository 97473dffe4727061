// Stand-in for the old NHibernate.Linq package (not served): its Session.Linq<T>() entry point,
// handed on to NHibernate 5's own LINQ provider, Query<T>().
using System.Linq;

namespace NHibernate.Linq
{
    public static class SessionLinqExtensions
    {
        public static IQueryable<T> Linq<T>(this ISession session)
        {
            return session.Query<T>();
        }
    }
}
