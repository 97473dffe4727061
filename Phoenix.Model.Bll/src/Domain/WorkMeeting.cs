/*
 * Extends a meeting with its end, the patient, whether the patient came and whether the meeting
 * was paid, plus a title, a remark and a meeting type. ToString gives the title, which is null
 * when unset.
 */
using System;

namespace Phoenix.Model.Bll.Domain
{
    /// <summary>
    /// A meeting with a patient.
    /// </summary>
    public class WorkMeeting : Meeting
    {
        #region Properties

        public virtual DateTime EndDate { get; set; }

        public virtual bool IsPayed { get; set; }

        public virtual Patient Patient { get; set; }

        public virtual bool PatientCame { get; set; }

        public virtual string Remark { get; set; }

        public virtual string Title { get; set; }

        public virtual MeetingType Type { get; set; }

        #endregion 

        public override string ToString()
        {
            return Title;
        }
    }
}
