/*
 * Holds one action name and its state for an Intune device, and also acts as an equality comparer
 * that matches results by action name, state, start time and last-updated time, leaving out Id and
 * IntuneDeviceId.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Intune;

public class DeviceActionResult : IEqualityComparer<DeviceActionResult>
{
    public int Id { get; set; }
    public int IntuneDeviceId { get; set; }
    public string ActionName { get; set; }
    public string ActionState { get; set; }
    public DateTime? StartDateTime { get; set; }
    public DateTime? LastUpdatedDateTime { get; set; }

    public bool Equals(DeviceActionResult x, DeviceActionResult y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (ReferenceEquals(x, null))
        {
            return false;
        }

        if (ReferenceEquals(y, null))
        {
            return false;
        }

        // The runtime types must match, so an instance of a derived type never equals a base
        // instance, even when all four compared values are the same.
        if (x.GetType() != y.GetType())
        {
            return false;
        }

        return x.ActionName == y.ActionName && x.ActionState == y.ActionState && x.StartDateTime == y.StartDateTime &&
               x.LastUpdatedDateTime == y.LastUpdatedDateTime;
    }

    public int GetHashCode(DeviceActionResult obj)
    {
        return HashCode.Combine(obj.ActionName, obj.ActionState, obj.StartDateTime, obj.LastUpdatedDateTime);
    }
}
