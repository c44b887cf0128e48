/*
 * A license's type and status, with two feature-access checks, one for having access and one for
 * lacking it.
 */
namespace Ralvorix.Service.Utilities.License
{
    public interface ILicense
    {
        LicenseType Type { get; }

        LicenseStatus Status { get; }

        bool HasAccessToFeatures();

        bool DoesNotHaveAccessToFeatures();
    }
}
