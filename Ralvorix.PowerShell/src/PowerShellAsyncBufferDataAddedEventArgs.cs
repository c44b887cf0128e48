/*
 * Carries one batch of output objects and the caller's context state to a buffer's data-added
 * handler. Both references are set once at construction and exposed through getters only.
 */
namespace Ralvorix.PowerShell
{
    using System;
    using System.Collections.Generic;
    using System.Management.Automation;

    internal class PowerShellAsyncBufferDataAddedEventArgs : EventArgs
    {
        #region Instance Fields

        private readonly IList<PSObject> itemsAdded;

        /// <summary>
        /// Context information/state for the script
        /// or Command object that generated the output.
        /// </summary>
        private readonly object contextState;

        #endregion //Instance Fields

        #region Instance Properties

        public IList<PSObject> ItemsAdded => this.itemsAdded;

        public object ContextState => this.contextState;

        #endregion //Instance Properties

        public PowerShellAsyncBufferDataAddedEventArgs(IList<PSObject> itemsAdded, object contextState)
        {
            // Stores the list reference as given, so the handler works on the same list the raiser
            // built.
            this.itemsAdded = itemsAdded;
            this.contextState = contextState;
        }
    }
}
