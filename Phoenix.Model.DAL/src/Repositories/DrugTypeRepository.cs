using System;
using System.Linq;
using NHibernate.Linq;
using Phoenix.Contracts;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// Defines drugs type repository operation for data management.
    /// </summary>
    public class DrugTypeRepository : Repository<DrugType>, IDrugTypeRepository
    {
        /// <summary>
        /// Initializes a new instance of <code>DrugTypeRepository</code>.
        /// </summary>
        public DrugTypeRepository()
            : base("DrugType", "Title")
        {
        }

        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(DrugType item)
        {
            // A drug type counts as referenced when any drug uses it.
            return (from d in Session.Linq<Drug>() where d.Type == item select d).Count() > 0;
        }
           
    }
}
