/*
 * Adds a single Ok flag to the shared ErrorMessage response.
 */
namespace Ralvorix.Service.Domain.AutoUpdater
{
    public class PhoneHomeResponse : AutoUpdateApiResponse
    {
        public bool Ok { get; set; }
    }
}
