using System;

namespace Ralvorix.Echo.Client.SA.Wcf
{
	/// <summary>Channel Failure Exception</summary>
	public class ChannelFaultedException : ApplicationException
	{
		/// <summary>ChannelFailureException default constructor</summary>
		public ChannelFaultedException()
			:base()
		{
		}

		/// <summary>ChannelFailureException constructor</summary>
		/// <param name="message"></param>
		public ChannelFaultedException(string message)
			: base(message)
		{
		}

		/// <summary>ChannelFailureException constructor</summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public ChannelFaultedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
