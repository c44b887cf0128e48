/*
 * The three modes are numbered from 1, so a default of 0 matches no member.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public enum ExecutionMode
    {
        System = 1,
        Credential = 2,
        LoggedOnUser = 3
    }
}
