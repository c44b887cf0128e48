namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Contains the different actions that can be applied to a ticket upon receiving an email.
    /// </summary>
    public enum HistoryStatus
    {
        /// <summary>
        /// The ticket has been created.
        /// </summary>
        created = 0,
        /// <summary>
        /// The ticket state has been changed.
        /// </summary>
        resolved = 1,
        /// <summary>
        /// An error has been found while processing an email
        /// </summary>
        error = 2,
        /// <summary>
        /// A new email with a lower priority has been received
        /// </summary>
        lowPriority = 3
    }
}
