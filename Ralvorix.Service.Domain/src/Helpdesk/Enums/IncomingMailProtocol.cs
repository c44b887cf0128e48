/*
 * Protocols the helpdesk can use to read incoming mail, numbered from one.
 */
namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    public enum IncomingMailProtocol
    {
        Pop3 = 1,
        Imap = 2,
        Ews = 3,
        MsGraph = 4
    }
}
