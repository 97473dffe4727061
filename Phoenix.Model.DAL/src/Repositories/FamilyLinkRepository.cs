/*
 * Repository for FamilyLink entities on the generic Repository base, whose search finds every link
 * a given patient takes part in, on either side, by an HQL query run on the Session member
 * inherited from that base.
 */
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;
using Phoenix.Contracts;
using Phoenix.Model.Dal.Repositories;
using NHibernate;
using System.Collections.Generic;

namespace Phoenix.Model.Dal.Repositories
{
    public class FamilyLinkRepository : Repository<FamilyLink>, IFamilyLinkRepository
    {
        public FamilyLinkRepository()
              : base("FamilyLink", "Patient")
        {
        }

        public override IList<FamilyLink> Search(FamilyLink criterion)
        {
            // Only Member2 of the criterion is used as the patient; Member1 is ignored, and the OR
            // in the query matches the patient as either member of a link.
            Contract.Requires(criterion.Member2 != null, "Impossible to process a search: the patient is not set!");
          
            // Setup the query to execute
            string hqlQuery = 
                "FROM FamilyLink fl "
              + "WHERE fl.Member1 = :Patient OR fl.Member2 = :Patient";

            // Create the query
            IQuery query = Session.CreateQuery(hqlQuery);

            // Set the query paramaters
            query.SetParameter<Patient>("Patient", criterion.Member2);

            // Execute the query and return the results
            return query.List<FamilyLink>();
        }
    }
}
