using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Intune;

public class IntuneContainer
{
    /// <summary>
    /// Starts with an empty list so callers can add devices without a null check.
    /// </summary>
    public IntuneContainer()
    {
        IntuneDevices = new List<IntuneDevice>();
    }

    public int Id { get; set; }

    /// <summary>
    /// Previously AccountName: Name of the account. Used to distinguish between accounts
    /// </summary>
    public string IntuneAccount { get; set; }

    public List<IntuneDevice> IntuneDevices { get; set; }

    public string AppId { get; set; }
    /// <summary>
    /// Guid, while AppId is a plain string with no format enforced.
    /// </summary>
    public Guid TenantId { get; set; }
}
