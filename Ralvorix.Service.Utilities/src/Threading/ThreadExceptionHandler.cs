using System;
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Utilities.Threading
{
    /// <summary>
    /// ThreadExceptionHandler class
    /// </summary>
    public class ThreadExceptionHandler
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThreadExceptionHandler" /> class.
        /// </summary>
        public ThreadExceptionHandler()
        {
        }

        /// <summary>
        /// Application hanlder for thread.
        /// </summary>
        /// <param name="sender">envoyeur</param>
        /// <param name="e">information</param>
        public void ApplicationThreadException(object sender, System.UnhandledExceptionEventArgs e)
        {
            // The cast assumes the exception object is an Exception; a non-Exception object would
            // make this line throw InvalidCastException.
            Logger.Info((Exception)e.ExceptionObject, "ApplicationException");
        }
    }
}
