/*
 * Decides whether an agent trial is active, using a trial start date read through the connection
 * and the current database time from the date-time service. The end date is the start plus the
 * configured number of days. CheckIfAgentTrialVersion returns that end only while the current time
 * lies within start and end inclusive, and GetAgentTrialEndDate returns it regardless of the
 * current time. Both return null when no start is recorded.
 */
using System;
using System.Data;
using Ralvorix.Service.Utilities.License.TrialStart;

namespace Ralvorix.Service.Utilities.License
{
  public class AgentTrialChecker
  {
    private readonly ITrialStartLookup _trialStart;
    private readonly IDateTimeService _dateTimeService;
    private readonly int _trialLengthDays;

    public AgentTrialChecker(ITrialStartLookup trialStart, IDateTimeService dateTimeService, int trialLengthDays)
    {
      this._trialStart = trialStart ?? throw new ArgumentNullException(nameof (trialStart));
      this._dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof (dateTimeService));
      this._trialLengthDays = trialLengthDays;
    }

    public DateTime? CheckIfAgentTrialVersion(IDbConnection connection)
    {
      DateTime? trialStart = this._trialStart.GetTrialStart(connection);
      if (!trialStart.HasValue)
        return new DateTime?();
      DateTime dateTime1 = trialStart.Value;
      DateTime dateTime2 = dateTime1.AddDays((double) this._trialLengthDays);
      DateTime databaseDateTime = this._dateTimeService.GetDatabaseDateTime();
      // With a start of 1 March 00:00 and 30 days, the end is 31 March 00:00: that exact moment
      // still counts, while 31 March 00:01 or any time before 1 March returns null.
      if (databaseDateTime > dateTime2 || databaseDateTime < dateTime1)
        return new DateTime?();
      return new DateTime?(dateTime2);
    }

    public DateTime? GetAgentTrialEndDate(IDbConnection connection)
    {
      DateTime? trialStart = this._trialStart.GetTrialStart(connection);
      if (!trialStart.HasValue)
        return new DateTime?();
      return new DateTime?(trialStart.GetValueOrDefault().AddDays((double) this._trialLengthDays));
    }
  }
}
