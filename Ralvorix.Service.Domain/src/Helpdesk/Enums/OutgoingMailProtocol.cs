/*
 * Protocols available for sending outgoing mail; values start at one, not zero.
 */
namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    public enum OutgoingMailProtocol
    {
        Smtp = 1,
        Ews = 2,
        MsGraph = 3
    }
}
