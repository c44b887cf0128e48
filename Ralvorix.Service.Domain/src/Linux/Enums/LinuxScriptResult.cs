/*
 * Script run outcomes, implicitly numbered. GenericError is zero, the default value, and
 * SuccessfulResponse is four.
 */
namespace Ralvorix.Service.Domain.Linux.Enums
{
    public enum LinuxScriptResult
    {
        GenericError,
        SyntaxError,
        ResponseEmpty,
        PermissionDenied,
        SuccessfulResponse,
        CommandNotFound,
        TTYError,
        FileNotFound
    }
}
