/*
 * A stored medical card with a title, a remark and a type. Its creation and update dates are
 * nullable, so either may stay unset. It displays as its title.
 */
using System;

namespace Phoenix.Model.Bll.Domain
{
    public class MedicalCard : Poco
    {
        #region Properties

        public virtual DateTime? CreationDate { get; set; }

        public virtual string Remark { get; set; }

        public virtual string Title { get; set; }

        public virtual MedicalCardType Type { get; set; }

        public virtual DateTime? UpdateDate { get; set; }

        #endregion 

        public override string ToString()
        {
            return Title;
        }
    }
}
