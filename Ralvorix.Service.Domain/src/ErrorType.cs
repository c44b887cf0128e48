/*
 * Error type lookup entry pairing a numeric id with a name.
 */
namespace Ralvorix.Service.Domain
{
    public class ErrorType
    {
        public ErrorType() { }

        public int ErrorTypeId { get; set; }
        public string ErrorName { get; set; }
    }
}
