namespace Ralvorix.Service.Utilities.FeatureToggling
{
    /// <summary>
    /// Default state of a feature toggle when no setting is present.
    /// </summary>
    public enum EnabledByDefault
    {
        No,
        Yes
    }
}
