namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Enum that containts the different types of footers that will be added to client emails.
    /// </summary>
    public enum FooterTypeEnum
    {
        /// <summary>
        /// Only show error message.
        /// </summary>
        Error = 0,
        /// <summary>
        /// Only shows global message.
        /// </summary>
        Global = 1,
        /// <summary>
        /// Only shows personal message.
        /// </summary>
        Personal = 2,
        /// <summary>
        /// Shows both global and personal messages.
        /// </summary>
        GlobalPersonal = 3
    }
}
