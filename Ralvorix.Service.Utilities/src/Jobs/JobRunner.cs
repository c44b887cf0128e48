/*
 * Keeps a case-insensitive, name-keyed registry of jobs and drives each one. A job with a zero
 * Interval is one-shot: it runs once on a pool task after its InitialDelay and is disposed when
 * that task finishes. A job with any other Interval gets a System.Timers.Timer whose Elapsed
 * handler runs it, and its first run waits InitialDelay plus one Interval unless TriggerOnStartup
 * is set. After each run, CheckStatusAndExecute reads the ReturnStatus flags and may pause, stop
 * and remove the job, start or trigger another job, or reload the interval. Dispose cancels the
 * start token and disposes every registered job and timer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Ralvorix.Service.Logging;
using Timer = System.Timers.Timer;

namespace Ralvorix.Service.Utilities.Jobs
{
  public class JobRunner : IJobRunner
  {
    /// <summary>
    /// Names are compared case-insensitively under the invariant culture, so "Sync" and "sync" map
    /// to one entry.
    /// </summary>
    private readonly ConcurrentDictionary<string, JobRunner.Holder> jobs = new ConcurrentDictionary<string, JobRunner.Holder>((IEqualityComparer<string>) StringComparer.InvariantCultureIgnoreCase);
    private readonly CancellationTokenSource cancel = new CancellationTokenSource();

    public bool IsDisposed { get; protected set; }

    public void AddJob(IJobDefinition job)
    {
      this.StartJobDefinition(job);
    }

    public void AddJobs(IEnumerable<IJobDefinition> jobs)
    {
      foreach (IJobDefinition job in jobs)
        this.StartJobDefinition(job);
    }

    public void TriggerJob(string jobName)
    {
      JobRunner.Holder holder;
      // Unknown names, running jobs and disposed jobs are ignored without a log entry, and a
      // one-shot job is run with a null timer.
      if (!this.jobs.TryGetValue(jobName, out holder) || holder.ThisJobDefinition.IsRunning || holder.ThisJobDefinition.IsDisposed)
        return;
      this.StartJobDefinition(holder.ThisJobDefinition, holder.TimerForThisJob);
    }

    private void StartJobDefinition(IJobDefinition jobDefinition)
    {
      if (jobDefinition == null || jobDefinition.IsDisposed)
        return;
      try
      {
        // A zero Interval marks a one-shot job.
        if (jobDefinition.Interval == TimeSpan.Zero)
        {
          // TryAdd keeps any existing entry under this name, and the job below still runs either
          // way.
          this.jobs.TryAdd(jobDefinition.JobName, new JobRunner.Holder()
          {
            ThisJobDefinition = jobDefinition
          });
                // StartNew with an async lambda returns a Task<Task>: the outer task completes at
                // the first await, and the inner task completes when the delay and the run are
                // done.
                Task<Task> job = Task.Factory.StartNew(async () =>
          {
            if (jobDefinition.InitialDelay != TimeSpan.Zero)
            {
                            JobRunner.CentralLog($"Starting initial delay of {jobDefinition.InitialDelay.TotalMilliseconds} milliseconds for {jobDefinition.JobName}...");
              // The cast truncates to whole milliseconds, so an InitialDelay of 1.9 ms waits 1 ms.
              await Task.Delay((int) jobDefinition.InitialDelay.TotalMilliseconds);
                            JobRunner.CentralLog("Initial delay finished for " + jobDefinition.JobName + ", starting the job...");
            }
            this.StartJobDefinition(jobDefinition, null);
          }, this.cancel.Token, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
          // The continuation chains onto the inner task, so the job is disposed only after its
          // single run has finished, whether that run succeeded or failed.
          job.ContinueWith((Action<Task<Task>>) (t => job.Result.ContinueWith((Action<Task>) (x => jobDefinition.Dispose()))));
        }
        else
        {
                    // A recurring job whose name is already registered is ignored, so adding it
                    // twice does not create a second timer.
                    if (this.jobs.TryGetValue(jobDefinition.JobName, out _))
            return;
                    JobRunner.CentralLog("Setting up a recurring timer for the job: " + jobDefinition.JobName);
          // Constructing the timer does not start it; AutoReset keeps its default of true, so once
          // started it ticks every Interval.
          Timer timer = new Timer(jobDefinition.Interval.TotalMilliseconds);
          this.jobs.TryAdd(jobDefinition.JobName, new JobRunner.Holder()
          {
            ThisJobDefinition = jobDefinition,
            TimerForThisJob = timer
          });
          // Every tick takes the same path as the first run, so each tick's result is processed by
          // CheckStatusAndExecute.
          timer.Elapsed += (sender, args) => this.StartJobDefinition(jobDefinition, sender as Timer);
          // With InitialDelay 5 s and Interval 60 s, this gives 65000 ms when TriggerOnStartup is
          // false and 5000 ms when it is true; the value is 0 only with no InitialDelay and
          // TriggerOnStartup set.
          int firstRunDelayMs = (int) (jobDefinition.InitialDelay.TotalMilliseconds + (jobDefinition.TriggerOnStartup ? 0.0 : jobDefinition.Interval.TotalMilliseconds));
          Task jobTask = null;
          switch (firstRunDelayMs)
          {
            case 0:
              // The timer starts before the immediate first run, and when
              // TimerStopsWhenJobIsRunning is set, OnExecute holds it during that run.
              timer.Start();
              jobTask = Task.Factory.StartNew(() => this.StartJobDefinition(jobDefinition, timer), this.cancel.Token, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
              break;
            default:
              jobTask = Task.Factory.StartNew(async () =>
              {
                await Task.Delay(firstRunDelayMs);
                // The timer starts only after the delay, so the second run comes about one
                // Interval after the first one starts.
                timer.Start();
                this.StartJobDefinition(jobDefinition, timer);
              }, this.cancel.Token, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
              break;
          }
          // Faults of the start task are logged here, while exceptions from Execute itself are
          // already caught and logged inside OnExecute.
          jobTask.ContinueWith(t =>
          {
            if (t.IsFaulted)
              Logger.LogSection(LogSection.JobRunner, LogLevel.Error, t.Exception, "Cannot start the job: " + jobDefinition.JobName);
          });
        }
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.JobRunner, LogLevel.Error, ex, "Cannot start the job: " + jobDefinition.JobName);
      }
    }

    private void StartJobDefinition(IJobDefinition job, Timer timer)
    {
      if (job == null || job.IsDisposed)
        return;
      // Each run gets fresh args that default to Continue, so a job that sets no flag leaves its
      // schedule unchanged.
      JobExecutionResultEventArgs e = new JobExecutionResultEventArgs()
      {
        ReturnStatus = JobReturnStatus.Continue
      };
      // The flags are processed on the same thread right after OnExecute returns.
      job.OnExecute(timer, e);
      this.CheckStatusAndExecute(job, e, timer);
    }

    /// <summary>
    /// ReturnStatus is treated as a set of bits, and each block tests one bit in this order: Pause,
    /// Stop, StartOtherJob, TriggerJob, ChangeInterval, so one result can combine several actions.
    /// </summary>
    private void CheckStatusAndExecute(IJobDefinition job, JobExecutionResultEventArgs e, Timer timer)
    {
      if (job == null || job.IsDisposed || e == null)
        return;
      try
      {
        // Pause stops the timer but keeps the job registered, and a StartOtherJob result that
        // names this job starts its timer again.
        if (timer != null && (e.ReturnStatus & JobReturnStatus.Pause) == JobReturnStatus.Pause)
        {
          timer.Stop();
          JobRunner.CentralLog("Paused the job: " + job.JobName);
        }
        // Stop disposes the timer and the job and removes the name, so a later AddJob with the
        // same name registers the job from scratch.
        if ((e.ReturnStatus & JobReturnStatus.Stop) == JobReturnStatus.Stop)
        {
          timer?.Stop();
          timer?.Dispose();
          job.Dispose();
          this.jobs.TryRemove(job.JobName, out _);
          JobRunner.CentralLog("Finishing the job: " + job.JobName);
        }
        if ((e.ReturnStatus & JobReturnStatus.StartOtherJob) == JobReturnStatus.StartOtherJob)
        {
          // The caller's timer is held while the other job is started and is started again at the
          // end of this block.
          timer?.Stop();
          if (!string.IsNullOrWhiteSpace(e.StartExistingJobName))
          {
            JobRunner.CentralLog(job.JobName + " is starting a new recurring job: " + e.StartExistingJobName + "..");
            JobRunner.Holder holder;
            if (this.jobs.TryGetValue(e.StartExistingJobName, out holder))
            {
              // A named target with no timer is a one-shot job. This branch runs the target now.
              if (holder.TimerForThisJob == null)
              {
                JobExecutionResultEventArgs jobExecutionResultEventArgs = new JobExecutionResultEventArgs()
                {
                  ReturnStatus = JobReturnStatus.Continue
                };
                holder.ThisJobDefinition.OnExecute(holder.TimerForThisJob, jobExecutionResultEventArgs);
                this.CheckStatusAndExecute(holder.ThisJobDefinition, jobExecutionResultEventArgs, holder.TimerForThisJob);
              }
              else
              {
                // For a recurring target this only starts its timer, so its next run comes one
                // Interval later.
                holder.TimerForThisJob.Start();
              }
            }
            else
            {
              JobRunner.CentralLog("Job with name " + e.StartExistingJobName + " could not be started by the job: " + job.JobName + ".");
            }
          }
          else if (e.StartNewJobDefinition != null)
          {
            JobRunner.CentralLog(job.JobName + " is starting a new recurring job: " + e.StartNewJobDefinition.JobName + "..");
            // A definition that is not yet registered goes through the normal add path, where a
            // duplicate recurring name is ignored.
            this.StartJobDefinition(e.StartNewJobDefinition);
          }
          timer?.Start();
        }
        if ((e.ReturnStatus & JobReturnStatus.TriggerJob) == JobReturnStatus.TriggerJob)
        {
          timer?.Stop();
          if (!string.IsNullOrWhiteSpace(e.StartExistingJobName))
          {
            JobRunner.CentralLog(job.JobName + " is triggering another job: " + e.StartExistingJobName + "..");
            JobRunner.Holder holder;
            if (this.jobs.TryGetValue(e.StartExistingJobName, out holder))
            {
              // Only recurring targets can be triggered by name; a one-shot target is logged and
              // left alone.
              if (holder.TimerForThisJob == null)
              {
                JobRunner.CentralLog("Job with name " + e.StartExistingJobName + " could not be triggered by the job: " + job.JobName + ".");
              }
              else
              {
                holder.TimerForThisJob.Stop();
                JobExecutionResultEventArgs jobExecutionResultEventArgs = new JobExecutionResultEventArgs()
                {
                  ReturnStatus = JobReturnStatus.Continue
                };
                // Runs the target immediately with its timer held. Its result is then applied to
                // the target and its timer.
                holder.ThisJobDefinition.OnExecute(holder.TimerForThisJob, jobExecutionResultEventArgs);
                this.CheckStatusAndExecute(holder.ThisJobDefinition, jobExecutionResultEventArgs, holder.TimerForThisJob);
                // The target's timer restarts unless that run disposed the target or asked it to
                // pause.
                if (!holder.ThisJobDefinition.IsDisposed && (jobExecutionResultEventArgs.ReturnStatus & JobReturnStatus.Pause) != JobReturnStatus.Pause)
                  holder.TimerForThisJob.Start();
              }
            }
          }
          else if (e.StartNewJobDefinition != null)
          {
            JobRunner.CentralLog(job.JobName + " is triggering another job: " + e.StartNewJobDefinition.JobName + "..");
            this.StartJobDefinition(e.StartNewJobDefinition);
          }
          timer?.Start();
        }
        // The job sets its new Interval before returning, and it needs a timer, so one-shot runs
        // skip this block. For example, a 60000 ms timer with Interval set to 30 s logs 00:01:00
        // to 00:00:30.
        if (timer != null && (e.ReturnStatus & JobReturnStatus.ChangeInterval) == JobReturnStatus.ChangeInterval)
        {
          timer.Stop();
          TimeSpan timeSpan = TimeSpan.FromMilliseconds(timer.Interval);
          timer.Interval = job.Interval.TotalMilliseconds;
          timer.Start();
          JobRunner.CentralLog("Changed the run interval of the job: " + job.JobName + " from " + timeSpan.ToString() + " to " + job.Interval.ToString());
        }
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.JobRunner, LogLevel.Error, ex, "Cannot process the execution result of the job: " + job.JobName);
      }
    }

    private static void CentralLog(string message)
    {
      Logger.LogSection(LogSection.JobRunner, LogLevel.Info, message);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!disposing || this.IsDisposed)
        return;
      this.IsDisposed = true;
      // The start token is cancelled before the jobs and timers are disposed.
      this.cancel.Cancel();
      foreach (KeyValuePair<string, JobRunner.Holder> job in this.jobs)
      {
        job.Value.ThisJobDefinition?.Dispose();
        job.Value.TimerForThisJob?.Stop();
        job.Value.TimerForThisJob?.Dispose();
      }
      // Enumerating a ConcurrentDictionary does not throw when it changes concurrently, and the
      // entries are cleared only after every job and timer has been disposed.
      this.jobs.Clear();
      this.cancel.Dispose();
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Pairs a definition with its timer; the timer is null for one-shot jobs.
    /// </summary>
    private sealed class Holder
    {
      public IJobDefinition ThisJobDefinition { get; set; }

      public Timer TimerForThisJob { get; set; }
    }
  }
}
