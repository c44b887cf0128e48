/*
 * Signals a configuration error: a section set to use ServerSettings has no CommandWaitTimeType in
 * its ServerSettingItem. The section name is quoted in the message, and the error maps to
 * LinuxWaitTimeTypeNotSet.
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
    [Serializable]
    public class LinuxWaitTimeTypeNotSetOnSectionException : LinuxException
    {
        public LinuxWaitTimeTypeNotSetOnSectionException(string section) : base($"Section '{section}' is configured to use ServerSettings, but no CommandWaitTimeType was set in its ServerSettingItem.")
        {
        }

        protected LinuxWaitTimeTypeNotSetOnSectionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public override AssetErrorType AssetErrorType => AssetErrorType.LinuxWaitTimeTypeNotSet;
    }
}
