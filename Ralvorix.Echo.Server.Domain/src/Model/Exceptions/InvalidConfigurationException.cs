/*
 * Application exception for invalid configuration, carrying only a message.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model.Exceptions
{
    public class InvalidConfigurationException : ApplicationException
    {
        public InvalidConfigurationException(string message) : base(message)
        {
        }
    }
}
