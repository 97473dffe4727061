using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Linq;
using Phoenix.Contracts;
using Phoenix.Model.Bll.Domain;
using Phoenix.Model.Bll.Interface;

namespace Phoenix.Model.Dal.Repositories
{
    /// <summary>
    /// Defines repository operations for BMI data management.
    /// </summary>
    public class BmiRepository : Repository<BMI>, IBmiRepository
    {
        /// <summary>
        /// Initializes a new instance of <code>BmiRepository</code> .
        /// </summary>
        public BmiRepository()
            : base("BMI", "Date")
        { 
        }

        /// <summary>
        /// Determines if the given item is reference elsewhere.
        /// </summary>
        /// <param name="item">The item to analyze.</param>
        /// <returns>True if the item is not accessible (being used elsewhere), otherwise False.</returns>
        public override Boolean IsReferenced(BMI item)
        {
            // A BMI counts as referenced when any patient has it in its history.
            return (from p in Session.Linq<Patient>() where p.BmiHistory.Contains(item) select p).Count() > 0;
        }

        /// <summary>
        /// Searches for BMIs that fits the given criterions.
        /// </summary>
        /// <param name="criterion">The criterions of the search.</param>
        /// <returns>A list of BMI that correspond to the searched criterions.</returns>
        [Obsolete("Replace this method by a new one more staight forward")]
        public IList<BMI> Search(BMI criterion)
        {
            // The date is always part of the query; only records with exactly this date can match.
            Assert.IsNotNull(criterion, "criterion"); //Asserts that the criterion  is valid 

            var date = criterion.Date;
            var height = criterion.Height;
            var weight = criterion.Weight;

            var queryString = "FROM BMI p WHERE p.Date = :Date"; //Set the base criterion
            // Height and weight act as filters only when positive, so zero means no filter on that
            // field.
            if(height > 0) //Setthe height if it exists
                queryString += " AND p.Height = :Height";
            if(weight > 0.0) //Set the weight if it exists
                queryString += " AND p.Weight = :Weight";
            queryString += " ORDER BY p.Date"; //Order the results by date order;
            var query = Session.CreateQuery(queryString); //Create the search query

            query.SetParameter("Date", date); //Set the base parameter
            // These conditions must match the ones that added the placeholders, otherwise the
            // query has an unbound or unknown parameter.
            if(height > 0) //Set the height parameter if it exists and the default height value is overpassed
                query.SetParameter("Height", height);
            if (weight > 0.0) //Set the weight parameter if it exists and the default weight value is overpassed
                query.SetParameter("Weight", weight);
            return query.List<BMI>(); //Execute the query
        }
    }
}
