namespace Ralvorix.PowerShell
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;

    /// <summary>
    /// Collects script output and passes it to the consumer in batches, always holding back the
    /// most recent object so the final script-generated object can be told apart.
    /// </summary>
    internal sealed class PowerShellAsyncBuffer : IDisposable
    {
        #region Instance Properties

        public PSDataCollection<PSObject> Buffer { get; private set; }

        public PSObject LastObject { get; private set; }

        /// <summary>
        /// Gets/sets the context state (can be anything) associated with the
        /// output of the asynchronous script execution.
        /// </summary>
        public object ContextState { get; set; }

        /// <summary>
        /// Gets/sets the number of data objects added
        /// to the output buffer before invoking our DataAdded event handler.
        /// </summary>
        public int DataAddedCount { get; set; }

        private event EventHandler<PowerShellAsyncBufferDataAddedEventArgs> DataAddedEvent;

        #endregion //Instance Properties

        #region Constructors

        public PowerShellAsyncBuffer(EventHandler<PowerShellAsyncBufferDataAddedEventArgs> dataAddedConsumerCallback, object contextState)
        {
            // The callback is required because ProcessBufferedData raises the event without a null
            // check.
            this.DataAddedEvent += dataAddedConsumerCallback ?? throw new ArgumentNullException(
                                       nameof(dataAddedConsumerCallback),
                                       $@"{nameof(dataAddedConsumerCallback)} must not be null (blank)");

            this.Buffer = new PSDataCollection<PSObject>();

            this.Buffer.DataAdded += this.Buffer_DataAdded;
            this.Buffer.Completed += this.Buffer_Completed;

            this.ContextState = contextState;
        }
        #endregion //Constructors

        #region Methods

        public void Flush()
        {
            this.ProcessBufferedData();
        }

        private void ProcessBufferedData()
        {
            var dataAddedItems = new List<PSObject>();

            //pick up any remaining *lastPSObject* as part of this flush
            if (this.LastObject != null && this.Buffer.Count > 0) dataAddedItems.Add(this.LastObject);

            // Any earlier held-back object precedes the new items, keeping output order.
            dataAddedItems.AddRange(this.Buffer.ReadAll());

            //buffer the new *last* object for subsequently detecting the last scipt-generated object
            if (dataAddedItems.Count > 0)
            {
                // Example: held object A plus read items B, C gives [A, B, C]; C is kept back and
                // the consumer receives A, B.
                this.LastObject = dataAddedItems[dataAddedItems.Count - 1];

                //remove this last object from the consumer data buffer
                dataAddedItems.RemoveAt(dataAddedItems.Count - 1);
            }

            // A batch with only one new object produces no event, since that object becomes the
            // held-back one.
            if (dataAddedItems.Count > 0)
            {
                var addedDataArgs = new PowerShellAsyncBufferDataAddedEventArgs(
                    dataAddedItems,
                    this.ContextState);

                this.DataAddedEvent(
                    this,
                    addedDataArgs);
            }
        }

        public void Dispose()
        {
            // Dispose can be called more than once; after the first call Buffer is null.
            if (this.Buffer == null) return;

            this.Buffer.Dispose();

            this.Buffer = null;
        }

        void Buffer_DataAdded(object sender, DataAddedEventArgs e)
        {
            // With DataAddedCount at its default of zero, every added item triggers a batch.
            if (this.Buffer.Count >= this.DataAddedCount)
            {
                this.ProcessBufferedData();
            }
        }

        /// <summary>
        /// Completion drains whatever is still in the buffer; the held-back object stays in
        /// LastObject.
        /// </summary>
        private void Buffer_Completed(object sender, EventArgs e)
        {
            this.Flush();
        }
        #endregion //Methods
    }
}
