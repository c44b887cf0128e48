namespace Ralvorix.Service.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data.Common;
    using System.Threading;

    using Ralvorix.Service.Logging;

    using Timer = System.Timers.Timer;

    /// <summary>
    /// Watchdog to see how many connections we have open, and notifies
    /// users how long they were held open. Set the
    /// appSetting "ConnectionCounter/Enabled" to "true"
    /// to mark it as enabled.
    /// </summary>
    public static class ConnectionCounter
    {
        #region Fields

        /// <summary>
        /// Guards Connections; the timer callback and the Disposed handlers can run on other
        /// threads.
        /// </summary>
        private static readonly object SyncRoot;

        /// <summary>
        /// Map of connection objects, and connection TTL
        /// </summary>
        private static readonly Dictionary<DbConnection, ConnectionInfo> Connections;

        /// <summary>
        /// Only created when the counter is enabled, so it stays null otherwise.
        /// </summary>
        private static readonly Timer Timer;
        private static readonly bool IsEnabledInternal;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Reads the setting once per process, so changing it later has no effect until restart.
        /// </summary>
        static ConnectionCounter()
        {
            SyncRoot = new object();
            Connections = new Dictionary<DbConnection, ConnectionInfo>();

            var setting = ConfigurationManager.AppSettings["ConnectionCounter/Enabled"];

            // Case-sensitive: only the exact value "true" enables counting; "True" or "1" leave it
            // off.
            if (!string.IsNullOrWhiteSpace(setting) && setting == "true")
            {
                IsEnabledInternal = true;
            }

            // When disabled, no timer is started and RegisterConnection returns at once, so the
            // cost is one check per call.
            if (!IsEnabled)
            {
                return;
            }

            // Abuse the Timer; it essentially runs on a backgroundthread
            // Runs every 60 seconds and reports every open connection
            Timer = new Timer(60 * 1000);
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so this handler must
            // take the lock before touching Connections.
            Timer.Elapsed += (s, e) =>
            {
                lock (SyncRoot)
                {
                    Logger.Info("Open Connections Count = " + Connections.Count);
                    // Reset the Array so we don't get race conditions
                    var conns = new ConnectionInfo[Connections.Count];
                    // Takes a snapshot so the report works on a fixed array while holding the
                    // lock.
                    Connections.Values.CopyTo(conns, 0);
                    var sum = 0L;
                    foreach (var connInfo in conns)
                    {
                        Logger.Info("Open Connection: " + connInfo);

                        // Each duration is cut to whole seconds before adding, e.g. 2.9 s and 3.4
                        // s sum to 5.
                        var currentConnectionDuration = (long)connInfo.DurationInSeconds;
                        sum += currentConnectionDuration;
                    }

                    Logger.Info("Total ms of open connections " + sum);
                }
            };

            Timer.Start();
        }

        #endregion

        #region Public Properties

        public static bool IsEnabled => IsEnabledInternal;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Registers a connection for checking. This gets disposed when the connection object is disposed.
        /// There is no need to unregister the connection.
        /// </summary>
        /// <param name="cn">
        /// Connection object to register 
        /// </param>
        /// <param name="isContextConnection">true if from SQLServer context connection, false if from a database server on network</param>
        /// <param name="sourceLineNumber">
        /// Line number of calling method
        /// </param>
        /// <param name="memberName">
        /// Member name of calling member.  Could be from a method, field, or property
        /// </param>
        /// <param name="sourceFilePath">
        /// File path of file containing calling method
        /// </param>
        public static void RegisterConnection(DbConnection cn, bool isContextConnection, int sourceLineNumber = 0, string memberName = "", string sourceFilePath = "")
        {
            // Nothing is hooked or stored when disabled, so no Disposed handler is left on the
            // connection.
            if (!IsEnabled)
            {
                return;
            }

            // Hooked before the entry is added; removal of a key that is absent is a no-op, so
            // disposal order does not throw.
            cn.Disposed += (s, e) =>
                {
                    lock (SyncRoot)
                    {
                        Connections.Remove(cn);
                    }
                };

            // We save this for quick and dirty debugging =)
            lock (SyncRoot)
            {
                // Dictionary.Add throws if the same connection object is registered twice.
                Connections.Add(
                    cn,
                    new ConnectionInfo(
                        isContextConnection,
                        $"{memberName} :: {sourceLineNumber} @ {sourceFilePath}"));
            }
        }

        /// <summary>
        /// Decorator class for a connection.
        /// </summary>
        public class ConnectionInfo
        {
            #region Static Fields

            /// <summary>
            /// Shared by all instances and incremented without Interlocked; ids are assigned in
            /// creation order starting at 1.
            /// </summary>
            private static long connectionId = 1;

            #endregion

            #region Fields

            /// <summary>
            /// Positive integer of total connections that get incremented per connection
            /// </summary>
            private readonly long id;

            /// <summary>
            /// true if coming from an in-memory connection to SQL Server, false if absolute Sql Server to DB connection
            /// </summary>
            private readonly bool isContextConnection;

            /// <summary>
            /// Method and source file path of calling method
            /// </summary>
            private readonly string callerInfo;

            /// <summary>
            /// Creation DateTime for this connection
            /// </summary>
            private readonly DateTime createdOn = DateTime.Now;

            #endregion

            #region Constructors and Destructors

            /// <summary>
            /// Initializes a new instance of the <see cref="ConnectionInfo"/> class.
            /// </summary>
            /// <param name="isContextConnection">true for in-memory connection to SQL Server, false for real connection to SQL Server from the network</param>
            /// <param name="callerInfo">Method with source file path of calling method</param>
            public ConnectionInfo(bool isContextConnection, string callerInfo)
            {
                this.id = connectionId++;
                this.isContextConnection = isContextConnection;
                this.callerInfo = callerInfo;
                // Logging here calls ToString, which reads Id, so the id must be set before this
                // line.
                Logger.Info($"ConnectionInfo::ctor == New Connection {this}");
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// Key for this connection in dictionary
            /// </summary>
            public long Id
            {
                get
                {
                    return this.id;
                }
            }

            /// <summary>
            /// Gets a value indicating whether this is an in-memory connection to SQL Server or an real connection to SQL Server from network connection
            /// </summary>
            public bool IsContextConnection
            {
                get
                {
                    return this.isContextConnection;
                }
            }

            /// <summary>
            /// Gets the calling method and source file path
            /// </summary>
            public string CallerInfo
            {
                get
                {
                    return this.callerInfo;
                }
            }

            /// <summary>
            /// Date when this connection began
            /// </summary>
            public DateTime CreatedOn
            {
                get
                {
                    return this.createdOn;
                }
            }

            /// <summary>
            /// Duration of this connection in seconds
            /// </summary>
            public double DurationInSeconds
            {
                get
                {
                    // Measured from creation with the local clock, so a clock change shifts the
                    // reported duration.
                    return DateTime.Now.Subtract(CreatedOn).TotalSeconds;
                }
            }

            #endregion

            #region Public Methods and Operators

            /// <summary>
            /// Pretty prints this instance of the connection info
            /// </summary>
            /// <returns>A pretty string of this connectioninfo</returns>
            public override string ToString()
            {
                // Padding keeps columns aligned up to 5 characters; "true " carries a trailing
                // space to match the width of "false".
                return $"[Connection #={Id.ToString().PadLeft(5)}, isContextConnection={(IsContextConnection ? "true " : "false")}, Duration(sec)={DurationInSeconds.ToString("f2").PadLeft(5)}, Caller Info={CallerInfo}";
            }

            #endregion
        }

        #endregion
    }
}
