/*
 * Gives the repositories in this assembly an extension that tells whether a relation array holds a
 * given relation type.
 */
using System;
using System.Linq;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Dal.Repositories
{
    internal static class Helpers
    {
        /// <summary>
        /// Compares each relation's Type with ==, so an empty array gives false.
        /// </summary>
        public static bool HasType(this Relation[] relations, RelationType type)
        {
            return relations
                .Where(relation => relation.Type == type)
                .Count() > 0;
        }
    }
}     /* Phoenix.Model.Dal.Repositories */
