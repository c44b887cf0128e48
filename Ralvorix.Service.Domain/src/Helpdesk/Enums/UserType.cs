/*
 * Helpdesk user roles, from a plain client, through client variants, to agent.
 */
namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    public enum UserType
    {
        Client = 1,
        ClientInternalNotesEnabled = 2,
        ClientIsAgent = 3,
        Agent = 4
    }
}
