using System;

namespace Phoenix.Model.Bll.Domain
{
    /// <summary>
    /// A pathology that a patient has had, from a date.
    /// </summary>
    public class PathologicEvent : Poco
    {
        #region Properties

        public virtual Pathology Pathology { get; set; }

        public virtual DateTime StartDate { get; set; }

        #endregion 
    }
}
