/*
 * Answers with a single bool whether running is permitted.
 */
namespace Ralvorix.Service.Utilities.License.Permissions
{
    public interface IRunRalvorixPermission
    {
        bool IsAllowedToRunRalvorix();
    }
}
