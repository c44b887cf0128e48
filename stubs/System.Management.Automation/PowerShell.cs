// Stand-in for System.Management.Automation.PowerShell (no PowerShell engine runs under Mono):
// a pipeline runs synchronously against StandInHosts, on the runspace's host or this machine.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation.Runspaces;
using System.Threading.Tasks;

namespace System.Management.Automation
{
    public sealed class PowerShell : IDisposable
    {
        readonly List<string> commands = new List<string>();

        PowerShell()
        {
        }

        public Runspace Runspace { get; set; }

        public PSDataStreams Streams { get; } = new PSDataStreams();

        public PSCommand Commands => new PSCommand(commands);

        public static PowerShell Create() => new PowerShell();

        public PowerShell AddCommand(string command)
        {
            commands.Add(command);
            return this;
        }

        /// <summary>Accepted; the stand-in's outputs are configured per command, not per parameter.</summary>
        public PowerShell AddParameter(string parameterName, object value) => this;

        public PowerShell AddScript(string script) => AddCommand(script);

        public PowerShell AddScript(string script, bool useLocalScope) => AddCommand(script);

        public Collection<PSObject> Invoke()
        {
            var output = new PSDataCollection<PSObject>();
            Run(output);
            return output.ReadAll();
        }

        /// <summary>Runs at once; the output goes to the caller's collection, so EndInvoke returns none.</summary>
        public IAsyncResult BeginInvoke<TInput, TOutput>(PSDataCollection<TInput> input, PSDataCollection<TOutput> output)
        {
            Run(output);
            return Task.CompletedTask;
        }

        public PSDataCollection<PSObject> EndInvoke(IAsyncResult asyncResult) => new PSDataCollection<PSObject>();

        public void Dispose()
        {
        }

        void Run<T>(PSDataCollection<T> output)
        {
            StandInHosts.Run(Runspace?.ConnectionInfo.ComputerName ?? StandInHosts.Local, commands, output, Streams.Error);
        }
    }

    /// <summary>The pipeline's commands, as PowerShell.Commands shows them.</summary>
    public sealed class PSCommand
    {
        readonly List<string> commands;

        internal PSCommand(List<string> commands) => this.commands = commands;

        public void Clear() => commands.Clear();
    }

    /// <summary>A script's text, as ScriptBlock.Create takes it.</summary>
    public sealed class ScriptBlock
    {
        readonly string script;

        ScriptBlock(string script) => this.script = script;

        public static ScriptBlock Create(string script) => new ScriptBlock(script);

        public override string ToString() => script;
    }

    public sealed class PSDataStreams
    {
        public PSDataCollection<ErrorRecord> Error { get; } = new PSDataCollection<ErrorRecord>();
    }
}
