/*
 * Holds a notification row linked to a category and to its users. Users starts as an empty list,
 * so adding needs no null check.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Notifications;

public class Notification
{
    public Guid Id { get; set; }

    public string Content { get; set; }

    public DateTime ExpirationDate { get; set; }

    public int NotificationCategoryId { get; set; }

    public NotificationCategory Category { get; set; }

    public List<NotificationUser> Users { get; set; } = new List<NotificationUser>();
}
