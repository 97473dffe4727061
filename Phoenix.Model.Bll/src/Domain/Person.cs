using System;

namespace Phoenix.Model.Bll.Domain
{
    /// <summary>
    /// What patients and doctors have in common.
    /// </summary>
    public abstract class Person : Poco
    {
        #region Properties

        public virtual Address Address { get; set; }

        public virtual string FirstName { get; set; }

        /// <summary>
        /// Reads and writes Sex: "M" is male, any other value female.
        /// </summary>
        public virtual bool IsMale
        {
            get
            {
                return Sex == "M";
            }
            set
            {
                Sex = value ? "M" : "F";
            }
        }

        public virtual string LastName { get; set; }

        public virtual DateTime LastUpdate { get; set; }

        public virtual string Mail { get; set; }

        public virtual string PhonePro { get; set; }

        public virtual string Sex { get; set; }

        #endregion
    }
}
