/*
 * Numbered categories a helpdesk filter can match against, starting at one.
 */
namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    public enum FilterType
    {
        subject = 1,
        attachement = 2,
        body = 3,
        sender = 4,
        domain = 5
    }
}
