/*
 * Declares checks on raw dmidecode output strings from /usr/sbin or /sbin, each given the user
 * name.
 */
namespace Ralvorix.Scanning.Linux.IValidators
{
    public interface IBaseBoardCommandsValidator
    {
        void ValidateUsrSbinDmidecodeCommand(string commandResult, string userName);
        void ValidateSbinDmidecodeCommand(string commandResult, string userName);
    }
}
