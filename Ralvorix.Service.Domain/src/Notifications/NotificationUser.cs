/*
 * Join record that ties one user id to one notification by its Guid.
 */
using System;

namespace Ralvorix.Service.Domain.Notifications;

public class NotificationUser : IEntity
{
    public int Id { get; set; }

    public Guid NotificationId { get; set; }

    public Notification Notification { get; set; }

    public int UserId { get; set; }
}
