/*
 * Gives the common base for scan targets. The non-generic class holds identity, server name, the
 * enabled and manual-scan flags, the last scan time, error text and cloud scope. The generic
 * subclass adds a ScanSchedule whose type is limited to IScanSchedule implementations.
 */
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.ScanningTargetCredentials;
using Ralvorix.Service.Domain.ScanSchedules;
using Newtonsoft.Json;

using System;
using Ralvorix.Service.Domain.ActiveDirectory;

namespace Ralvorix.Service.Domain.ScanningTargets;

public abstract class ScanningTarget : IEntity, ICloud
{

    /// <summary>
    /// Id is abstract, so each target must declare its own. JsonProperty sets the JSON name of this
    /// declaration to scanningTargetId.
    /// </summary>
    [JsonProperty(PropertyName = "scanningTargetId")]
    public abstract int Id { get; set; }

    protected ScanningTarget()
    {
    }

    /// <summary>
    /// ServerName, LastScanned and ErrorText are virtual so subtypes can override them, for example
    /// to add NotMapped as AssetTypeScanningTarget does.
    /// </summary>
    public virtual string ServerName { get; set; }
    public bool Enabled { get; set; }
    public bool ScanNow { get; set; }
    public virtual DateTime? LastScanned { get; set; }
    public string Description { get; set; }
    public virtual string ErrorText { get; set; }
    public string CloudId { get; set; }
}

public abstract class ScanningTarget<T> : ScanningTarget where T : IScanSchedule
{

    protected ScanningTarget() : base()
    {
    }

    /// <summary>
    /// It is abstract, so each target decides whether the schedule starts as a new object, starts
    /// as null, or is left out of mapping.
    /// </summary>
    public abstract T ScanSchedule { get; set; }
}
