/*
 * Three protocol choices pinned from Smtp = 1, making Ews 2 and MsGraph 3.
 */
namespace Ralvorix.Service.Domain.AlertMailing
{
    public enum AlertProtocol
    {
        Smtp = 1,
        Ews,
        MsGraph
    }
}
