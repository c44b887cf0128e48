namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Different categories of email formating.
    /// </summary>
    public enum EmailStyle
    {
        /// <summary>
        /// Original formatting, no styling
        /// </summary>
        Standard = 1,
        /// <summary>
        /// More minimal formatting
        /// </summary>
        Zen = 2,
        /// <summary>
        /// Very basic, just the message in standard style. Used for sending emails directly to 3rd party systems.
        /// </summary>
        Minimal = 3,
        /// <summary>
        /// Graphic formatting, more typical/currently used email style
        /// </summary>
        Grafic = 4
    }
}
