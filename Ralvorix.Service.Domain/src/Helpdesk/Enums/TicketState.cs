/*
 * Ticket states numbered from one; note that Closed is 1 and Open is 2.
 */
namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    public enum TicketState
    {
        Closed = 1,
        Open = 2,
        InProgress = 3,
        AwaitingReply = 4
    }
}
