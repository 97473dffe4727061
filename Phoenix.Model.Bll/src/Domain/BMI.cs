using System;

namespace Phoenix.Model.Bll.Domain
{
    /// <summary>
    /// A height and weight measured on a date.
    /// </summary>
    public class BMI : Poco
    {
        #region Properties

        public virtual DateTime Date { get; set; }

        public virtual int Height { get; set; }

        public virtual double Weight { get; set; }

        #endregion
    }
}
