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
    /// Manages the meeting repository.
    /// </summary>
    public class MeetingRepository : Repository<Meeting>, IMeetingRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MeetingRepository"/> class.
        /// </summary>
        public MeetingRepository()
            : base("Meeting", "StartDate")
        {
        }

        /// <summary>
        /// Returns the meetings for a given date.
        /// </summary>
        /// <param name="date">the date for which we're looking for meetings.</param>
        /// <returns>a list of meetings.</returns>
        public IList<Meeting> GetMeetings(DateTime date)
        {
            // A meeting counts for the day when its start falls in [midnight, next midnight) of
            // that date. The time part of the argument is dropped, so 14:30 on a day gives the
            // same result as midnight. Only personal meetings are returned.
            var meetings = from meeting in Session.Linq<Meeting>()
                           where
                                meeting.StartDate >= date.Date && meeting.StartDate < date.Date.AddDays(1).Date
                                && meeting.IsPersonal == true
                           select meeting;
            // The query runs here; the returned list is detached from the query.
            return meetings.ToList();
        }

        /// <summary>
        /// Returns the meetings for a given range.
        /// </summary>
        /// <param name="startDate">the date for which we're looking for meetings.</param>
        /// <param name="endDate">the last date.</param>
        /// <returns>a list of meetings.</returns>
        public IList<Meeting> GetMeetings(DateTime startDate, DateTime endDate)
        {
            // The start keeps its time part, and the end date is taken whole. For a range from the
            // 3rd to the 5th, this takes meetings from the 3rd 00:00 up to, but not including, the
            // 6th 00:00. Only personal meetings are returned.
            return (from meeting in Session.Linq<Meeting>()
                    where
                         meeting.StartDate >= startDate && meeting.StartDate < endDate.Date.AddDays(1)
                         && meeting.IsPersonal == true
                    select meeting).ToList();
        }

        /// <summary>
        /// Determines whether the specified item is referenced by any object or not.
        /// </summary>
        /// <param name="item">The entity.</param>
        /// <returns>Always false, meetings aren't referenced.</returns>
        public override bool IsReferenced(Meeting item)
        {
            // No other entity holds a meeting, so deletion is never blocked by a reference check.
            return false;
        }
    }
}
