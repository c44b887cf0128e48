namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Enum that containts the different types of emails that are sent with the helpdesk. The reply types are what determine the subject of the emails, the footers, etc.
    /// </summary>
    public enum ReplyType
    {
        /// <summary>
        /// An undefined reply type.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// A reply type for when the ticket is created.
        /// </summary>
        Creation = 1,
        /// <summary>
        /// A reply type for when the ticket is assigned to an agent, send to the user.
        /// </summary>
        AgentAssignedSendToUser = 2,
        /// <summary>
        /// A reply type for when the ticket is assigned to an agent, send to the agent.
        /// </summary>
        AgentAssignedSendToAgent = 3,
        /// <summary>
        /// A reply type for when the agent updates the ticket, send to the user.
        /// </summary>
        UpdateSendToUser = 4,
        /// <summary>
        /// A reply type for when the agent updates the ticket, send to the agent.
        /// </summary>
        UpdateSendToAgent = 5,
        /// <summary>
        /// A reply type for when the state of the ticket is changed.
        /// </summary>
        StateChanged = 6,
        /// <summary>
        /// A reply type for when a new ticket is created, send to the team.
        /// </summary>
        CreationSendToTeam = 7,
        /// <summary>
        /// A reply type for when the team of a ticket is changed.
        /// </summary>
        TeamChanged = 8,
        /// <summary>
        /// A reply type for when the state of the ticket is changed, send to the user.
        /// </summary>
        StateChangedSendToUser = 9,
        /// <summary>
        /// A reply type for when the state of the ticket is changed, send to the agent.
        /// </summary>
        StateChangedSendToAgent = 10,
        /// <summary>
        /// A reply type for when the agent updates the ticket, ticket is reassigned to current user, UpdateSendToUser+status.
        /// </summary>
        AgentUpdateSendToUser = 11,
        /// <summary>
        /// A reply type for when the agent updates the ticket, ticket is reassigned to current user, UpdateSendToAgent+status.
        /// </summary>
        AgentUpdateSendToAgent = 12,
        /// <summary>
        /// A reply type for when the end user updates the ticket, ticket is reassigned to current user, UpdateSendToUser.
        /// </summary>
        UserUpdateSendToUser = 13,
        /// <summary>
        /// A reply type for when the end user updates the ticket, ticket is reassigned to current user, UpdateSendToAgent.
        /// </summary>
        UserUpdateSendToAgent = 14
    }
}
