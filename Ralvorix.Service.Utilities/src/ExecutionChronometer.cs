/*
 * Times delegates, synchronous or asynchronous, with one shared Stopwatch. Each Measure call
 * starts the stopwatch, runs the delegate and then stops it, so the elapsed time adds up across
 * calls until ResetChronometer clears it.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Ralvorix.Service.Utilities
{
	public sealed class ExecutionChronometer
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]

		private readonly Stopwatch stopwatch;

		public ExecutionChronometer()
		{
			stopwatch = new Stopwatch();
		}

		public void MeasureExecutionDuration(Action function)
		{
			stopwatch.Start();
			function.Invoke();
			stopwatch.Stop();
		}

		public T MeasureExecutionDuration<T>(Func<T> function)
		{
			stopwatch.Start();
			T result = function.Invoke();
			stopwatch.Stop();
			return result;
		}

		public async Task MeasureExecutionDurationAsync(Func<Task> function)
		{
			stopwatch.Start();
			// ConfigureAwait(false) lets the Stop after the await run on any thread instead of the
			// captured context.
			await function.Invoke().ConfigureAwait(continueOnCapturedContext: false);
			stopwatch.Stop();
		}

		public async Task<T> MeasureExecutionDurationAsync<T>(Func<Task<T>> function)
		{
			stopwatch.Start();
			T result = await function.Invoke().ConfigureAwait(continueOnCapturedContext: false);
			stopwatch.Stop();
			return result;
		}

		public decimal GetElapsedTimeInSeconds()
		{
			// TotalSeconds is a double converted to decimal, so 1500 ms in total gives 1.5.
			return (decimal)stopwatch.Elapsed.TotalSeconds;
		}

		public void ResetChronometer()
		{
			stopwatch.Reset();
		}
	}
}
