namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Actions applied to a processed email; None is value 0, the default for an unset field.
    /// </summary>
    public enum EmailAction
    {
        None,
        /// <summary>
        /// Archive the email from the inbox folder.
        /// </summary>
        Archive,
        /// <summary>
        /// Leave the email in the inbox folder.
        /// </summary>
        Ignore,
        /// <summary>
        /// Move the email from the inbox folder to the trash folder.
        /// </summary>
        Delete
    }
}
