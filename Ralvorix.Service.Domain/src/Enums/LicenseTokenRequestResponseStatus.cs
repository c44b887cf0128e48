namespace Ralvorix.Service.Domain.Enums
{
    /// <summary>
    /// Represents the different license token request response statuses (and naturally response states)
    /// </summary>
    public enum LicenseTokenRequestResponseStatus
    {
        Failure = 0,
        Success = 1
    }
}
