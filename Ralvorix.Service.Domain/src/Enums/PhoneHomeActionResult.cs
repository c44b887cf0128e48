/*
 * Outcomes pinned as Success 0, Failure 1 and Error 2.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum PhoneHomeActionResult
    {
        Success = 0,
        Failure = 1,
        Error = 2
    }
}
