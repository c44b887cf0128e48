/*
 * Reports whether the prerequisite checks, overall and for the website, have finished.
 */
namespace Ralvorix.Service.Domain
{
    public interface IPrerequisitesCheck
    {
        bool IsFinished();

        bool IsWebsiteFinished();
    }
}
