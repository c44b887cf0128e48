/*
 * Adds a Status string to the shared ErrorMessage response shape.
 */
namespace Ralvorix.Service.Domain.AutoUpdater
{
    public class IsAliveResponse : AutoUpdateApiResponse
    {
        public string Status { get; set; }
    }
}
