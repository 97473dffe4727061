using System;

namespace Phoenix.Model.Bll.Domain
{
    /// <summary>
    /// A meeting in the agenda; a personal one belongs to the practitioner alone.
    /// </summary>
    public class Meeting : Poco
    {
        #region Properties

        public virtual bool IsPersonal { get; set; }

        public virtual DateTime StartDate { get; set; }

        #endregion 
    }
}
