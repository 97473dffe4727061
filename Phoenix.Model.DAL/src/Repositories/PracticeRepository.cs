/*
 * Repository for Practice entities whose reference check looks at users.
 */
using System;
using System.Linq;
using NHibernate.Criterion;
using NHibernate.Linq;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    public class PracticeRepository : Repository<Practice>, IPracticeRepository
    {
        public PracticeRepository() : base("Practice", "Title")
        { }

        /// <summary>
        /// A practice counts as referenced when at least one user has it as MainPractice.
        /// </summary>
        public override bool IsReferenced(Practice item)
        {            
            return Session.Linq<User>().Where(u => u.MainPractice == item).Count() > 0;
        }
    }
}   /* namespace Phoenix.Model.Dal.Repositories */
