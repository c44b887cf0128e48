/*
 * Custom SNMP-by-OID outcomes: Success 0, Failure 1, NoTargets 2.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum CustomSnmpByOidResponse
    {
        Success = 0,
        Failure = 1,
        NoTargets = 2
    }
}
