/*
 * Meeting repository with GetMeetings for a single date or for a range between start and end
 * dates.
 */
using System;
using System.Collections.Generic;
using Phoenix.Model.Bll.Domain;

namespace Phoenix.Model.Bll.Interface
{
    public interface IMeetingRepository : IRepository<Meeting>, IDisposable
    {
        IList<Meeting> GetMeetings(DateTime date);

        IList<Meeting> GetMeetings(DateTime startDate, DateTime endDate);
    }
}
