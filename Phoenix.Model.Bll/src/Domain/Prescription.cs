/*
 * A prescription with a settable drug list, a remark and a nullable creation date, which the
 * constructor sets to an empty list and the current time.
 */
using System;
using System.Collections.Generic;

namespace Phoenix.Model.Bll.Domain
{
    public class Prescription : Poco
    {
        public Prescription()
        {
            Drugs = new List<Drug>();
            CreationDate = DateTime.Now;
        }

        #region Properties

        public virtual DateTime? CreationDate { get; set; }

        public virtual IList<Drug> Drugs { get; set; }

        public virtual string Remark { get; set; }

        #endregion 
    }
}
