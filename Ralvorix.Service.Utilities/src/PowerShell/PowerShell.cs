/*
 * Wraps a PowerShell pipeline bound to its own runspace, opened in the constructor with the
 * default session state, the RemoteSigned execution policy and the ActiveDirectory module, and
 * throwing if the runspace fails to open. Instances come only from the static Create factory.
 * Callers set a script with AddScript, which clears earlier commands, then run it with Invoke, the
 * awaitable InvokeAsync or the timed overload. Streams, Commands and Runspace expose the
 * underlying objects.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;
using Ralvorix.Service.Logging;
using Microsoft.PowerShell;

namespace Ralvorix.Service.Utilities.PowerShell
{
    [SuppressMessage("ReSharper", "CheckNamespace")]
    public sealed class PowerShell : IPowerShell
    {
        #region Private Fields

        private readonly System.Management.Automation.PowerShell _powerShell;
        /// <summary>
        /// Optional caller log section; when set, timeout errors are written there as well as to
        /// the PowerShell section.
        /// </summary>
        private readonly LogSection? _logSection;

        #endregion

        #region Constructors

        private PowerShell(LogSection? logSection)
        {
            _logSection = logSection;

            var initialSessionState = InitialSessionState.CreateDefault();
            initialSessionState.ExecutionPolicy = ExecutionPolicy.RemoteSigned;
            initialSessionState.ImportPSModule(new[] { "ActiveDirectory" });
            initialSessionState.ThrowOnRunspaceOpenError = true;

            var runspace = RunspaceFactory.CreateRunspace(initialSessionState);
            runspace.Open();
            _powerShell = System.Management.Automation.PowerShell.Create(runspace);
        }

        #endregion

        #region Public Methods

        [CLSCompliant(false)]
        public Collection<PSObject> Invoke()
        {
            return _powerShell.Invoke();
        }

        [CLSCompliant(false)]
        public async Task<PSDataCollection<PSObject>> InvokeAsync()
        {
            return await _powerShell.InvokeAsync();
        }

        /// <summary>
        /// Starts the script asynchronously and polls every 100 ms, with the timeout in seconds. On
        /// timeout it logs, stops the pipeline and returns whatever output was collected so far;
        /// otherwise it ends the invocation and returns the full output. For example, timeout 30
        /// gives up at the first check after 30 seconds have passed.
        /// </summary>
        [CLSCompliant(false)]
        public Collection<PSObject> InvokeAsync(int timeout, string scriptName)
        {
            var output = new PSDataCollection<PSObject>();

            var result = _powerShell.BeginInvoke<PSObject, PSObject>(null, output);

            var time = DateTime.Now;

            while (!result.IsCompleted)
            {
                System.Threading.Thread.Sleep(100);

                var diff = DateTime.Now.Subtract(time);

                if (diff.TotalSeconds > timeout)
                {
                    var msg = $"Script '{scriptName}' not finished after {timeout} seconds. This may cause a memory leak.";
                    Logger.LogSection(LogSection.PowerShell, LogLevel.Error, msg);
                    if (_logSection.HasValue)
                    {
                        Logger.LogSection(_logSection.Value, LogLevel.Error, msg);
                    }
                    _powerShell.Stop();
                    return output.ReadAll();
                }
            }

            _powerShell.EndInvoke(result);
            return output.ReadAll();
        }

        /// <summary>
        /// Clearing first makes each call replace the previous script rather than append to it.
        /// </summary>
        public void AddScript(string script)
        {
            _powerShell.Commands.Clear();
            _powerShell.AddScript(script);
        }

        #endregion

        #region Public Properties

        [CLSCompliant(false)]
        public PSDataStreams Streams => _powerShell.Streams;

        [CLSCompliant(false)]
        public PSCommand Commands => _powerShell.Commands;

        [CLSCompliant(false)]
        public Runspace Runspace => _powerShell.Runspace;

        #endregion

        #region IPowerShell interface

        void IPowerShell.Create()
        {
            Create();
        }

        #endregion

        #region IDisposable interface

        /// <summary>
        /// Clears queued commands and runs one final script through the pipeline before disposing
        /// the pipeline itself.
        /// </summary>
        public void Dispose()
        {
            _powerShell.Commands.Clear();
            _powerShell.AddScript("GC.WaitForPendingFinalizers()");
            _powerShell.Invoke();
            _powerShell.Dispose();
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Factory Methods

        [CLSCompliant(false)]
        public static IPowerShell Create(LogSection? logSection = null)
        {
            return new PowerShell(logSection);
        }

        #endregion
    }

}
