/*
 * Defines an application exception for echo client failures. Static factory methods each build it
 * with one fixed message from Messages, so callers throw a named case without writing the text
 * themselves.
 */
using System;

namespace Ralvorix.Echo.Server.Domain
{
    public class EchoClientException : ApplicationException
    {
        /// <summary>
        /// Public, so a caller can still pass its own message for a case that has no factory
        /// method.
        /// </summary>
        public EchoClientException(string message) : base(message)
        {
        }

        public static EchoClientException CouldNotCreateCommunicationChannel()
        {
            return new EchoClientException(Messages.CouldNotCreateCommunicationChannel);
        }

        public static EchoClientException AssetNotFound()
        {
            return new EchoClientException(Messages.AssetNotFound);
        }

        public static EchoClientException ResponseDoesNotContainAssetStatus()
        {
            return new EchoClientException(Messages.ResponseDoesNotContainAssetStatus);
        }

        public static EchoClientException ResponseContainsInvalidOperatingSystemFamily()
        {
            return new EchoClientException(Messages.ResponseContainsInvalidOperatingSystemFamily);
        }
    }
}
