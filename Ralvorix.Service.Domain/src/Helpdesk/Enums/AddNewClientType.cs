namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Enum that containts options for when the helpdesk should try to add the submitter of a ticket as a new client (depending on whether they already exist in the LsAgent database or not).
    /// </summary>
    public enum AddNewClientType
    {
        /// <summary>
        /// Always try to add a new client.
        /// </summary>
        yes = 1,
        /// <summary>
        /// Never try to add a new client.
        /// </summary>
        no = 2,
        /// <summary>
        /// Only try to add a client when it's on domain.
        /// </summary>
        onlyForDomains = 3
    }
}
