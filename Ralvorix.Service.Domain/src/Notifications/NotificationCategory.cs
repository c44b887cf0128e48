/*
 * Holds a named notification category with an Id and an IsSelected flag.
 */
namespace Ralvorix.Service.Domain.Notifications;

public class NotificationCategory : IEntity
{
    public int Id { get; set; }

    public string CategoryName { get; set; }

    public bool IsSelected { get; set; }
}
