namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Contains the options of how a new ticket should be assigned
    /// </summary>
    public enum AutoAssignTypeEnum
    {
        /// <summary>
        /// Only assign, when the agent does it manually over the UI
        /// </summary>
        Manual = 1,
        /// <summary>
        /// Assign the ticket to a default agent in the agent team
        /// </summary>
        DefaultAgent = 2,
        /// <summary>
        /// Take turns assigning the tickets to agents in the team
        /// </summary>
        RoundRobin = 3,
        /// <summary>
        /// Assign the new ticket to an agent in the team with less load
        /// </summary>
        LoadBalancing = 4
    }
}
