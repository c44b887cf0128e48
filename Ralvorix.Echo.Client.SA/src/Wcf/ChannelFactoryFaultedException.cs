using System;

namespace Ralvorix.Echo.Client.SA.Wcf
{
    /// <summary>
    /// Channel Factory Faulted Exception
    /// </summary>
    public class ChannelFactoryFaultedException : ApplicationException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ChannelFactoryFaultedException()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        public ChannelFactoryFaultedException(string message)
            : base (message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public ChannelFactoryFaultedException(string message, Exception innerException)
            : base (message, innerException)
        {
        }
    }
}
