/*
 * Holds one process-wide cancellation source that signals service shutdown. StopService cancels
 * it, and callers poll IsServiceStopping or call ThrowIfServiceIsStopping. SetToken links an
 * outside token so that its cancellation also stops the service.
 */
using Ralvorix.Service.Utilities;
using System;
using System.Diagnostics;
using System.Threading;

namespace Ralvorix.Service.Utilities
{
	public sealed class RalvorixServiceLifetime : IDisposable
	{
		public RalvorixServiceLifetime()
		{
		}

		public static void SetToken(CancellationToken? token)
		{
			if (token.HasValue)
			{
				// The registration runs StopService when the token is cancelled, or at once if it
				// is already cancelled. A null token does nothing.
				token.Value.Register(delegate
				{
					StopService();
				});
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]

		private static readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

		public static void ThrowIfServiceIsStopping()
		{
			if (IsServiceStopping)
			{
				throw new RalvorixServiceStopException();
			}
		}

		public static void StopService()
		{
			cancellationTokenSource.Cancel();
		}

		public static bool IsServiceStopping => cancellationTokenSource.Token.IsCancellationRequested;

		public void Dispose()
		{
			// The source is static, so disposing any instance disposes it for every user.
			cancellationTokenSource.Dispose();
		}
	}
	public class RalvorixServiceStopException : Exception
	{
		public RalvorixServiceStopException()
		{
		}
	}
}
