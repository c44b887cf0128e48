/*
 * Builds two worker pools over six named queues: DatabasePool serves asset scanning, asset
 * priority scanning, async database and deployment work, and NormalPool serves IP and IP priority
 * scanning. Both pools hand their items to ThreadWorkerProcessor.Dispatch. Callers enqueue through
 * the pool that holds the chosen queue. Start assigns the reserves before starting the pools,
 * because each pool sizes its threads when it starts.
 */
namespace Ralvorix.Service.Utilities.Threading
{
    public class WorkerThreadPool
    {
        public WorkerPoolItem DatabasePool;

        public WorkerPoolItem NormalPool;

        /// <summary>
        /// Each queue carries a distinct ThreadType, which the least-busy ordering in its pool
        /// requires.
        /// </summary>
        public ThreadContent<object> AssetScanning = new ThreadContent<object>(ThreadType.AssetScanning);

        public ThreadContent<object> AssetPriorityScanning = new ThreadContent<object>(ThreadType.AssetPriorityScanning);

        public ThreadContent<object> AsyncDatabase = new ThreadContent<object>(ThreadType.AsyncDatabase);

        public ThreadContent<object> Deployment = new ThreadContent<object>(ThreadType.Deployment);

        public ThreadContent<object> IPPriorityScanning = new ThreadContent<object>(ThreadType.IPPriorityScanning);

        public ThreadContent<object> IPScanning = new ThreadContent<object>(ThreadType.IPScanning);

        public WorkerThreadPool()
        {
            DatabasePool = new WorkerPoolItem("DatabasePool");
            DatabasePool.Content.Add(AssetScanning);
            DatabasePool.Content.Add(AssetPriorityScanning);
            DatabasePool.Content.Add(AsyncDatabase);
            DatabasePool.Content.Add(Deployment);
            DatabasePool.ProcessQueue += ThreadWorkerProcessor.Dispatch;

            NormalPool = new WorkerPoolItem("NormalPool");
            NormalPool.Content.Add(IPScanning);
            NormalPool.Content.Add(IPPriorityScanning);
            NormalPool.ProcessQueue += ThreadWorkerProcessor.Dispatch;
        }

        /// <summary>
        /// Start the thread pool.
        /// </summary>
        /// <param name="reservedAssetScanning"></param>
        /// <param name="reservedAssetPriorityScanning"></param>
        /// <param name="reservedLspushScanning"></param>
        /// <param name="reservedDeployment"></param>
        /// <param name="reservedAsyncDatabase"></param>
        /// <param name="reservedIPScanning"></param>
        /// <param name="reservedIPPriorityScanning"></param>
        /// <param name="reservedMonitoring"></param>
        /// <param name="reservedPriorityMonitoring"></param>
        public void Start(int reservedAssetScanning, int reservedAssetPriorityScanning, int reservedLspushScanning, int reservedDeployment, int reservedAsyncDatabase, int reservedIPScanning, int reservedIPPriorityScanning, int reservedMonitoring, int reservedPriorityMonitoring)
        {
            // Reserves are assigned before either pool starts, since WorkerPoolItem.Start reads
            // them once to size its threads; asset 2, asset priority 1, deployment 1 and async
            // database 3 give DatabasePool 7 threads.
            AssetScanning.ReservedThreads = reservedAssetScanning;
            AssetPriorityScanning.ReservedThreads = reservedAssetPriorityScanning;
            Deployment.ReservedThreads = reservedDeployment;
            AsyncDatabase.ReservedThreads = reservedAsyncDatabase;
            IPScanning.ReservedThreads = reservedIPScanning;
            IPPriorityScanning.ReservedThreads = reservedIPPriorityScanning;

            DatabasePool.Start();
            NormalPool.Start();
        }

        /// <summary>
        /// Clear all asset scanning queues in memory.
        /// </summary>
        public void ClearAssetScanningQueue()
        {
            // Clears the four scanning queues across both pools, while the AsyncDatabase and
            // Deployment queues keep their items.
            AssetScanning.ClearQueue();
            AssetPriorityScanning.ClearQueue();
            IPScanning.ClearQueue();
            IPPriorityScanning.ClearQueue();
        }
    }
}
