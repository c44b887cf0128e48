namespace Ralvorix.Model.Global
{
    /// <summary>
    /// Values RebexConfig reads at start.
    /// </summary>
    public static class GeneralGlobals
    {
        // No licence key ships with the project: the registration gets an empty one.
        public const string RebexLicense = "";

        // The value of a setting that is there but set to nothing.
        public const string NotAvailable = "N/A";
    }
}
