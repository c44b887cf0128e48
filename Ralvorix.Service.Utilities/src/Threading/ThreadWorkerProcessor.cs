/*
 * Handles each item that either pool in WorkerThreadPool dequeues, reading the type of the queue
 * it came from.
 */
namespace Ralvorix.Service.Utilities.Threading
{
    public static class ThreadWorkerProcessor
    {
        public static void Dispatch(QueueItem item)
        {
            _ = item.Content.ThreadType;
        }
    }
}
