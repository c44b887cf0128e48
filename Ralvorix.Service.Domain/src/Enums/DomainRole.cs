/*
 * Domain roles pinned to explicit values 0 to 5, with workstations first, then servers, then
 * domain controllers.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum DomainRole
    {
        StandAloneWorkstation = 0,

        MemberWorkStation = 1,

        StandAloneServer = 2,

        MemberServer = 3,

        BackupDomainController = 4,

        PrimaryDomainController = 5
    }
}
