namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Contains the options of what can be excluded
    /// </summary>
    public enum ExcludeType
    {
        /// <summary>
        /// 1 - the agent can be excluded, but be reassigned when he is on off etc
        /// </summary>
        Agent = 1,
        /// <summary>
        /// 2 - the whole team can be excluded. ALso in assign dropdown menus
        /// </summary>
        AgentTeam = 2,
        /// <summary>
        /// 3 - the ticket type can be excluded when creating a ticket by the agent or user
        /// </summary>
        TicketType = 3,
        /// <summary>
        /// 4 - the state can be excluded when updating a ticket by the agent
        /// </summary>
        TicketState = 4,
        /// <summary>
        /// 5 - the priority can be excluded when creating or updating a ticket by the agent
        /// </summary>
        TicketPriority = 5
    }
}
