using System;

namespace Ralvorix.Service.Utilities.Jobs
{
    /// <summary>
    /// What the runner does after a run; JobRunner tests each flag on its own.
    /// </summary>
    [Flags]
    public enum JobReturnStatus
    {
        Continue = 0,
        Pause = 1,
        Stop = 2,
        StartOtherJob = 4,
        TriggerJob = 8,
        ChangeInterval = 16
    }
}
