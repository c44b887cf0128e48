/*
 * Holds one process-wide stop flag, a static cancellation source. It is cancelled by StopService
 * or by a token passed to SetToken, and ThrowIfServiceIsStopping turns it into a
 * RalvorixServiceStopException.
 */
using System.Threading;

namespace Ralvorix.Service.Utilities.RalvorixServiceLifetime
{
    public static class RalvorixServiceLifetime
    {
        private static readonly CancellationTokenSource _cancellationSource = new CancellationTokenSource();

        /// <summary>
        /// A null token registers nothing, and no code here resets the source once it is cancelled.
        /// </summary>
        public static void SetToken(CancellationToken? token)
        {
            if (token.HasValue)
            {
                token.Value.Register(() => _cancellationSource.Cancel());
            }
        }

        public static void ThrowIfServiceIsStopping()
        {
            if (IsServiceStopping)
            {
                throw new RalvorixServiceStopException();
            }
        }

        public static void StopService()
        {
            _cancellationSource.Cancel();
        }

        public static bool IsServiceStopping => _cancellationSource.Token.IsCancellationRequested;
    }
}
