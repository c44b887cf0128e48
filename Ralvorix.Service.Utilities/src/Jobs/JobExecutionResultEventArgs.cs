/*
 * Carries a job run's result flags and, when another job is named or supplied, the job to start or
 * trigger.
 */
using System;

namespace Ralvorix.Service.Utilities.Jobs
{
  public class JobExecutionResultEventArgs : EventArgs
  {
    public JobExecutionResultEventArgs()
    {
      this.ReturnStatus = JobReturnStatus.Continue;
    }

    public JobReturnStatus ReturnStatus { get; set; }

    public string StartExistingJobName { get; set; }

    public IJobDefinition StartNewJobDefinition { get; set; }
  }
}
