/*
 * Application exception for client-side failures. Each factory method returns a new exception
 * whose message is the method's own name.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model.Exceptions
{
    public class EchoClientException : ApplicationException
    {
        public EchoClientException(string message) : base(message)
        {
        }

        /// <summary>
        /// The factories return the exception rather than throw it, so the caller writes the throw.
        /// </summary>
        public static EchoClientException CouldNotCreateCommunicationChannel()
        {
            return new EchoClientException("CouldNotCreateCommunicationChannel");
        }

        public static EchoClientException AssetNotFound()
        {
            return new EchoClientException("AssetNotFound");
        }

        public static EchoClientException ResponseDoesNotContainAssetStatus()
        {
            return new EchoClientException("ResponseDoesNotContainAssetStatus");
        }

        public static EchoClientException ResponseContainsInvalidOperatingSystemFamily()
        {
            return new EchoClientException("ResponseContainsInvalidOperatingSystemFamily");
        }
    }
}
