namespace Phoenix.Model.Bll.Domain
{
    /// <summary>
    /// The relation of a patient to a family member, of a type.
    /// </summary>
    public class Relation : Poco
    {
        #region Properties

        public virtual Patient Member { get; set; }

        public virtual Patient Patient { get; set; }

        public virtual RelationType Type { get; set; }

        /// <summary>
        /// The same link seen from the member: built once from this one, with the type's inverse,
        /// and pointing back to it.
        /// </summary>
        public virtual Relation UpsideDown
        {
            get
            {
                if (upsideDown == null)
                {
                    upsideDown = new Relation { Patient = Member, Member = Patient, Type = Type == null ? null : Type.UpsideDown };
                    upsideDown.upsideDown = this;
                }
                return upsideDown;
            }
        }

        #endregion 

        #region Data members

        private Relation upsideDown;

        #endregion
    }
}
