/*
 * Checks raw Linux command output and status codes. Each method throws a specific Linux exception
 * when its condition holds and returns normally otherwise, so callers chain them as guards before
 * parsing.
 */
using System;
using System.Linq;
using Ralvorix.IScanning.Linux.Validators;
using Ralvorix.Scanning.Linux.Exceptions;

namespace Ralvorix.Scanning.Linux.Validators
{
    public partial class CommonCommandsValidator : ICommonCommandsValidator
    {
        public CommonCommandsValidator()
        {
        }
        
        public void ValidateSudoersFile(string commandResult, string userName)
        {
            if (commandResult.Split('\n').Any(IsSudoersError))
            {
                throw new LinuxSudoersException(userName);
            }
        }
        
        public void ValidateCommandHasEmptyResult(string commandResult)
        {
            if (string.IsNullOrWhiteSpace(commandResult))
            {
                throw new LinuxCommandEmptyResultException();
            }
        }
        
        public void ValidateCommandNoSuchFileOrDirectory(string commandResult)
        {
            // Lowercasing first makes the match case-insensitive.
            if (commandResult.ToLowerInvariant().Contains(@"no such file or directory"))
            {
                throw new LinuxCommandFailedException(commandResult);
            }
        }
        
        public void ValidatePathDoesntExist(string commandResult)
        {
            // This is an exact ordinal match, so 'false' with a trailing newline or in other
            // casing doesn't throw.
            if (commandResult == @"false")
            {
                throw new LinuxCommandNotFoundException(commandResult);
            }
        }
        
        public void ValidateStatusCode(int? statusCode)
        {
            // A null status counts as failure: 0 passes, while null or 1 throws.
            if (statusCode != 0)
            {
                throw new LinuxInvalidStatusCodeException(statusCode);
            }
        }
    }
}
