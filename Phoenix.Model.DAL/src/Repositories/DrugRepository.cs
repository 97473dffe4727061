using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// Defines drugs repository operation for data management.
    /// </summary>
    public class DrugRepository : Repository<Drug>, IDrugRepository
    {
        /// <summary>
        /// Initializes a new instance of <code>DrugRepository</code>.
        /// </summary>
        public DrugRepository()
            : base("Drug", "Title")
        {
        }

        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(Drug item)
        {
            // A drug counts as referenced when any prescription contains it.
            return (from p in Session.Linq<Prescription>() where p.Drugs.Contains(item) select p).Count() > 0;
        }

        /// <summary>
        /// Searches the drugs having the given name.
        /// </summary>
        /// <param name="withName">The name to search for.</param>
        /// <returns>A list of drug matching the search criterion.</returns>
        public IList<Drug> Search(String withName)
        {
            // An empty or null name yields an empty list rather than all drugs; an asterisk is
            // what lists them all.
            if(string.IsNullOrEmpty(withName))
                return new List<Drug>();

            if (withName == "*")
                return GetAllRows();

            // Matches drugs whose title contains the text anywhere.
            return Session.Linq<Drug>().Where(drug => drug.Title.Contains(withName)).ToList();
        }

        /// <summary>
        /// Searches the drug matching with the title and the type.
        /// </summary>
        /// <param name="title">The title to search for.</param>
        /// <param name="type">The type to search for.</param>
        public IList<Drug> Search(String title, DrugType type)
        {
            // Both title and type are required; if either is missing the result is empty.
            if (string.IsNullOrEmpty(title) || type == null)
                return new List<Drug>();

            // Unlike the name search, the title here must match exactly.
            return Session.Linq<Drug>().Where(drug => drug.Title == title && drug.Type == type).ToList();
        }

        /// <summary>
        /// Searches the drug wich match a type.
        /// </summary>
        /// <param name="type">The type to search for.</param>
        /// <returns>A list of drug.</returns>
        public IList<Drug> Search(DrugType type)
        {
            if (type == null)
                return new List<Drug>();

            return Session.Linq<Drug>().Where(drug => drug.Type == type).ToList();
        }
    }
}
