/*
 * WorkMeeting repository with GetMeetings overloads for a single date, a date range, or a Patient
 * passed as the without argument.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IWorkMeetingRepository : IRepository<WorkMeeting>, IDisposable
    {
        IList<WorkMeeting> GetMeetings(Patient without);

        IList<WorkMeeting> GetMeetings(DateTime date);

        IList<WorkMeeting> GetMeetings(DateTime startDate, DateTime endDate);
    }
}
