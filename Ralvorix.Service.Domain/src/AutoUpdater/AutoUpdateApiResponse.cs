/*
 * Base for the three API responses shown, carrying only an ErrorMessage string.
 */
namespace Ralvorix.Service.Domain.AutoUpdater
{
    public class AutoUpdateApiResponse
    {
        public string ErrorMessage { get; set; }
    }
}
