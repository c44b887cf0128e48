/*
 * Pairs a success flag with an error text as an operation result.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public class DeploymentNetworkClass
    {
        public bool Success { get; set; }

        public string Error { get; set; }
    }
}
