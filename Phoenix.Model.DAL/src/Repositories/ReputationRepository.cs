/*
 * Provides the data access for Reputation entities on the generic Repository base, passing
 * "Reputation" and "Title" to its constructor.
 */
using System;
using NHibernate.Criterion;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;
using NHibernate.Linq;
using System.Linq;

namespace Phoenix.Model.Dal.Repositories
{
    public class ReputationRepository : Repository<Reputation>, IReputationRepository
    {
        public ReputationRepository(): base("Reputation","Title")
        {}

        /// <summary>
        /// A reputation is in use while any patient carries it.
        /// </summary>
        public override bool IsReferenced(Reputation item)
        {
            // Count() > 0 turns the number of patients holding this reputation into a yes/no
            // answer; zero matches means not referenced.
            return Session.Linq<Patient>()
                .Where(p => p.Reputation == item )
                .Count() > 0;
        }
    }
}     /* Phoenix.Model.Dal.Repositories */
