namespace Ralvorix.Service.Utilities.X500
{
    /// <summary>
    /// LookingForSeparator is the default, so a new scanner starts in it.
    /// </summary>
    internal enum ParserState
    {
        LookingForSeparator,
        InQuotedString
    }
}
