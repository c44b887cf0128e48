/*
 * Pairs command output text with a nullable integer status code.
 */
namespace Ralvorix.Service.Utilities.DataSource
{
    public class CommandResult
    {
        public string Output { get; set; }
        public int? StatusCode { get; set; }
    }
}
