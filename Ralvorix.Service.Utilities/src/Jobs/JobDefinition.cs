/*
 * Serves as the base class for scheduled jobs. OnExecute is the per-run entry point: it returns
 * early when the job is disposed, and logs and skips the run when a previous run is still active.
 * Otherwise it runs the subclass's Execute under a lock with the invariant culture and logs how
 * long the run took. When timerStopsWhenJobIsRunning is set, the sender timer is stopped for the
 * run and started again afterwards, unless the job was disposed in the meantime. Results go back
 * to the caller through the event args, and Dispose only raises the IsDisposed flag.
 */
#nullable disable
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Ralvorix.Service.Logging;
using Timer = System.Timers.Timer;

namespace Ralvorix.Service.Utilities.Jobs
{
  public abstract class JobDefinition : IJobDefinition
  {
    private readonly object lockObj = new object();
    private readonly bool timerStopsWhenJobIsRunning;
    public bool IsRunning { get; private set; }

    public bool IsDisposed { get; private set; }

    public TimeSpan Interval { get; set; }

    public TimeSpan InitialDelay { get; set; }

    public string JobName { get; }

    public bool TriggerOnStartup { get; set; }

    public bool TimerStopsWhenJobIsRunning => this.timerStopsWhenJobIsRunning;

    protected JobDefinition(
      TimeSpan interval,
      string jobName = null,
      bool timerStopsWhenJobIsRunning = true)
    {
      this.Interval = interval;
      // Without an explicit name, every instance of one subclass gets the same name, the concrete
      // type's name.
      this.JobName = jobName ?? this.GetType().Name;
      this.timerStopsWhenJobIsRunning = timerStopsWhenJobIsRunning;
    }

    public void OnExecute(object sender, JobExecutionResultEventArgs e)
    {
      if (this.IsDisposed)
        return;
      // The sender is null when a run has no timer, such as a one-shot job; the null-conditional
      // timer calls then do nothing.
      Timer timer = sender as Timer;
      if (this.IsRunning)
      {
        JobDefinition.CentralLog("Previous run from the Job '" + this.JobName + "' is still running. It will skip this execution.");
      }
      else
      {
        JobDefinition.CentralLog("Running the scheduled Job " + this.JobName);
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
          lock (this.lockObj)
          {
            this.IsRunning = true;
            // Setting the culture here makes formatting inside Execute independent of the machine
            // locale, and the culture stays set on this thread after the run.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            if (this.TimerStopsWhenJobIsRunning && !this.IsDisposed)
              timer?.Stop();
            // Exceptions from Execute are logged below and not rethrown, so the caller still reads
            // whatever ReturnStatus Execute set before it failed.
            this.Execute(e);
          }
        }
        catch (Exception ex)
        {
          Logger.LogSection(LogSection.JobRunner, LogLevel.Error, ex, "General error occurred when running the job: " + this.JobName);
        }
        finally
        {
          // The timer restarts even after an exception, and a restart resets its countdown, so the
          // next tick comes one full Interval after the run ends.
          if (this.TimerStopsWhenJobIsRunning && !this.IsDisposed)
            timer?.Start();
          this.IsRunning = false;
          stopwatch.Stop();
          JobDefinition.CentralLog($"The Job '{this.JobName}' is finished in {stopwatch.ElapsedMilliseconds} ms.");
        }
      }
    }

    private static void CentralLog(string message)
    {
      Logger.LogSection(LogSection.JobRunner, LogLevel.Debug, message);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!disposing)
        return;
      // Only the flag changes, because this base class holds nothing to release.
      this.IsDisposed = true;
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    public abstract void Execute(JobExecutionResultEventArgs e);
  }
}
