using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Ralvorix.Service.Utilities
{
    /// <summary>
    /// Used to check the execution duration of a function.
    /// </summary>
    public sealed class ExecutionChronometer
    {
        /// <summary>
        /// Stopwatch instance.
        /// </summary>
        private readonly Stopwatch _stopwatch;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionChronometer"/> class.
        /// </summary>
        public ExecutionChronometer() => _stopwatch = new Stopwatch();

        /// <summary>
        /// Measures the execution duration of a synchronous method.
        /// </summary>
        /// <param name="function">Method to measure.</param>
        public void MeasureExecutionDuration(Action function)
        {
            // The stopwatch is never reset here, so repeated calls add up; call ResetChronometer
            // to start a fresh total.
            _stopwatch.Start();
            // If the function throws, Stop is skipped and the stopwatch keeps running until the
            // next Stop or Reset.
            function();
            _stopwatch.Stop();
        }

        /// <summary>
        /// Measures the execution duration of a synchronous method which produces a result.
        /// </summary>
        /// <typeparam name="T">The type of the result.</typeparam>
        /// <param name="function">Method to measure.</param>
        /// <returns>The result of the function.</returns>
        public T MeasureExecutionDuration<T>(Func<T> function)
        {
            // Same accumulating behaviour as the void overload; an exception leaves the stopwatch
            // running.
            _stopwatch.Start();
            T result = function();
            _stopwatch.Stop();

            return result;
        }

        /// <summary>
        /// Measures the execution duration of an asynchronous method.
        /// </summary>
        /// <param name="function">Method to measure.</param>
        /// <returns>Task representing the function.</returns>
        public async Task MeasureExecutionDurationAsync(Func<Task> function)
        {
            // Time spent waiting for the task counts too, not just CPU time, since the stopwatch
            // runs across the await.
            _stopwatch.Start();
            // ConfigureAwait(false) means Stop may run on a different thread; one instance shared
            // by concurrent calls would mix their timings.
            await function().ConfigureAwait(false);
            _stopwatch.Stop();
        }

        /// <summary>
        /// Measures the execution duration of an asynchronous method which produces a result.
        /// </summary>
        /// <typeparam name="T">The type of the result.</typeparam>
        /// <param name="function">Method to measure.</param>
        /// <returns>The result of the function.</returns>
        public async Task<T> MeasureExecutionDurationAsync<T>(Func<Task<T>> function)
        {
            // Starting an already running Stopwatch has no effect, so overlapping measurements on
            // one instance do not double count.
            _stopwatch.Start();
            T result = await function().ConfigureAwait(false);
            _stopwatch.Stop();

            return result;
        }

        /// <summary>
        /// Returns the total duration of all measured function executions.
        /// </summary>
        /// <returns>Total execution duration in seconds.</returns>
        public decimal GetElapsedTimeInSeconds() => (decimal)_stopwatch.Elapsed.TotalSeconds;

        /// <summary>
        /// Resets the available chronometer.
        /// </summary>
        public void ResetChronometer() => _stopwatch.Reset();
    }
}
