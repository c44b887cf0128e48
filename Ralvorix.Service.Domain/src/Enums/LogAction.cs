/*
 * Logged actions numbered 0 to 3, with None as zero.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum LogAction
    {
        None,
        Create,
        Move,
        Delete
    }
}
