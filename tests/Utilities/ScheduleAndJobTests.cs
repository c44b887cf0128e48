/*
 * Checks how Schedule picks the next run time from start, interval and last run, and that a job
 * with a zero period runs once under JobRunner.
 */
using System;
using System.Threading;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Jobs;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class ScheduleAndJobTests
    {
        /// <summary>
        /// Start 0, interval 60: last 130 gives 180; last 170 skips 180, only 10 away, and gives
        /// 240. A start of 1000 still ahead is returned as is, and interval 0 gives 0.
        /// </summary>
        [Theory]
        [InlineData(0, 60, 130, 0, 180)]
        [InlineData(0, 60, 170, 0, 240)]
        [InlineData(1000, 60, 10, 0, 1000)]
        [InlineData(0, 0, 500, 0, 0)]
        public void NextRunFollowsStartIntervalAndMargin(long start, long interval, long last, long now, long expected)
        {
            Assert.Equal(expected, Schedule.CreateSchedule(start, interval).GetNextSchedule(last, now));
        }

        [Fact]
        public void OneShotJobRunsOnce()
        {
            var job = new CountingJob();
            using (var runner = new JobRunner())
            {
                runner.AddJob(job);
                // Runs is read after the runner is disposed, so a second run before disposal would
                // show as 2.
                Assert.True(job.Ran.Wait(TimeSpan.FromSeconds(10)));
            }

            Assert.Equal(1, job.Runs);
        }

        private sealed class CountingJob : JobDefinition
        {
            public readonly SemaphoreSlim Ran = new SemaphoreSlim(0);
            public int Runs;

            public CountingJob() : base(TimeSpan.Zero)
            {
            }

            public override void Execute(JobExecutionResultEventArgs e)
            {
                // Execute can run off the test thread, so the count is bumped atomically and the
                // semaphore releases the waiting test.
                Interlocked.Increment(ref Runs);
                Ran.Release();
            }
        }
    }
}
