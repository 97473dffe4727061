namespace Phoenix.Model.Dal.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using NHibernate;
    using NHibernate.Linq;
    using Phoenix.Model.Bll.Domain;
    using Phoenix.Model.Bll.Interface;

    /// <summary>
    /// Manages repository.
    /// </summary>
    public class WorkMeetingRepository : Repository<WorkMeeting>, IWorkMeetingRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkMeetingRepository"/> class.
        /// </summary>
        public WorkMeetingRepository()
            : base("WorkMeeting", "StartDate")
        {
        }

        /// <summary>
        /// Get the list of meetings not held by the given patient.
        /// </summary>
        /// <param name="without">The patient whose meetings are left out.</param>
        /// <returns>list of meetings.</returns>
        public IList<WorkMeeting> GetMeetings(Patient without)
        {
            // Loads every work meeting into memory before filtering, so cost grows with the whole
            // table.
            var meetings = (from meeting in Session.Linq<WorkMeeting>() select meeting).ToList();

            // The patient must not be null. Remove uses the meetings' equality and drops only the
            // first match, which is fine as long as the list holds no duplicates.
            foreach (var withoutMeeting in without.Meetings)
            {
                // A meeting of the patient that is not in the list is ignored without error.
                meetings.Remove(withoutMeeting);
            }

            // Returns the remaining list in load order with the patient's own meetings taken out.
            return meetings;
        }

        /// <summary>
        /// Returns the meetings for a given date.
        /// </summary>
        /// <param name="date">The date for which we're looking for meetings.</param>
        /// <returns>A list of meetings.</returns>
        public IList<WorkMeeting> GetMeetings(DateTime date)
        {
            // Same day window as the personal lookup: from midnight of the date up to, but not
            // including, the next midnight. Personal and non-personal meetings are both included.
            var meetings = from meeting in Session.Linq<WorkMeeting>()
                           where
                                meeting.StartDate >= date.Date && meeting.StartDate < date.Date.AddDays(1).Date
                           select meeting;
            return meetings.ToList();
        }

        /// <summary>
        /// Returns the meetings for a given range date.
        /// </summary>
        /// <param name="startDate">The first date of the range.</param>
        /// <param name="endDate">The last date of the range.</param>
        /// <returns>List of meetings.</returns>
        public IList<WorkMeeting> GetMeetings(DateTime startDate, DateTime endDate)
        {
            // The end date is taken whole, up to but not including the next midnight; the start keeps
            // its time part. With an end of the 5th, a meeting starting at the 6th 00:00 is left out.
            return (from meeting in Session.Linq<WorkMeeting>()
                    where
                         meeting.StartDate >= startDate && meeting.StartDate < endDate.Date.AddDays(1)
                    select meeting).ToList();
        }

        /// <summary>
        /// Determines whether the specified item is referenced by any object or not.
        /// For a work meeting, one must go through the patients to check if the meeting is referenced in theirs.
        /// </summary>
        /// <param name="item">The entity.</param>
        /// <returns>True if the item is referenced.</returns>
        public override bool IsReferenced(WorkMeeting item)
        {
            // A work meeting listed in any patient's meetings counts as referenced. One such
            // patient is enough.
            return (from p in Session.Linq<Patient>()
                    where p.Meetings.Contains(item)
                    select p).Count() > 0;
        }
    }
}
