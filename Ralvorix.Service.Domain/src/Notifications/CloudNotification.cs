/*
 * Holds a notification definition: description, a SQL prerequisite string, a category number,
 * content, required permission ids and an optional expiry.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Notifications;

public class CloudNotification
{
    public Guid Id { get; set; }

    public string Description { get; set; }

    public string PrerequisiteSql { get; set; }

    public int Category { get; set; }

    public string Content { get; set; }

    public List<int> RequiredPermissions { get; set; }

    public DateTime? ExpirationDate { get; set; }
}
