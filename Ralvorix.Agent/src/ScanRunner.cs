/*
 * Runs the agent's scan work on one background task. The constructor builds the scanners and an
 * unstarted Task, StartScanning starts it, and StopScanning cancels and disposes the token source.
 * The task runs MainProcess with a fresh ScanConfig. It sets up logging, cleans stale service keys
 * for the running version and checks the installed .NET version, then passes the scanners to an
 * EchoClient whose RunLsAgentProcess does the scanning work.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.BL.Security;
using Ralvorix.Echo.Shared.Tools;
using Ralvorix.FeatureToggles;
using Ralvorix.IScanning.MsStore;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Windows.CertificateScanning;
using Ralvorix.Scanning.Windows.DriverScanning;
using Ralvorix.Scanning.Windows.MsStore;
using Ralvorix.Scanning.Windows.Wmi;
using Ralvorix.Service.Logging;
using log4net;
using log4net.Config;
using Ralvorix.Echo.Client.BL.Scanning.Windows;
using Ralvorix.Echo.Client.IBL;
using System.Runtime.Caching;
using Ralvorix.Echo.Server.Domain;

/// <summary>
/// This class is the actual service. The method main process will be called
/// to start the actual logic. A cancellation token is created for the task
/// that runs it.
/// </summary>
public sealed class ScanRunner
{
    private readonly Task m_agentServiceTask;
    private readonly CancellationTokenSource m_cancellationTokenSource;
    private readonly IDriverScanner m_driverScanner;
    private readonly ICertificateScanningService m_certificateScanningService;
    private readonly IMsStoreScanningManager m_msStoreScanningManager;

    #region Constructors

    public ScanRunner()
    {
        // Only the thread that builds the runner gets the invariant culture; the task may run
        // MainProcess on a different thread.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        m_cancellationTokenSource = new CancellationTokenSource();
        m_driverScanner = new DriverScanner(new WmiScanner());
        m_certificateScanningService = new CertificateScanningService(new X509StoreFactory(), new CertificateScanner());
        m_msStoreScanningManager = new MsStoreScanningManager();
        CancellationToken t = m_cancellationTokenSource.Token;

        // The token is passed only to the Task constructor; MainProcess itself receives no token.
        m_agentServiceTask = new Task(() => MainProcess(), t);
    }

    #endregion

    #region Methods

    public void StartScanning()
    {
        m_agentServiceTask.Start();
    }

    private void MainProcess(IScanConfig scanConfig)
    {
        try
        {
            // log4net is configured from log.config beside the executing assembly before any other
            // step, so every later step can log.
            XmlConfigurator.Configure(new FileInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "log.config")));
            //Initialize logger
            Logger.Initialize();

            ScanningInitializer.Initialize();

            FeatureTogglesProvider.LogFeatureTogglesEnabledOrDisabledByUser(Logger.Info);

            //Log the version number
            var fileVersion = FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.AGENT_SERVICE_CORE_DLL)).FileVersion;

            Logger.Info("LsAgent " + fileVersion);

            Logger.Info("Starting up the service");

            //Remove wrong agent services
            RegistryCleanup.RemoveStaleRegistryKeys(fileVersion);

            var dotNetVersionUtils = new DotNetVersionUtils();
            // A too-old .NET version only produces a warning; the EchoClient is still created and
            // run.
            if (!dotNetVersionUtils.IsValidVersion(scanConfig.MinimumDotNetVersion))
            {
                Logger.Warn(
                    string.Format(
                        "Cannot collect software consumption info because the host contains an unsupported Net Framework version. Minimum required version is: {0}",
                        dotNetVersionUtils.GetVersionByRegistryVersion(scanConfig.MinimumDotNetVersion)));
            }

            IEchoClient echoClient = new EchoClient(new CommunicationFactory(), new UpdateHelper(new InstallerSignatureVerifier()), scanConfig, new IniFileManagerCore("ls.agent.config"), new FileSystem(), m_driverScanner, m_certificateScanningService, m_msStoreScanningManager, new ConfigSettingsProvider(), new MemoryCache("Ralvorix Agent"));
            echoClient.RunLsAgentProcess();
        }
        catch (Exception ex)
        {
            // Every exception from setup or from the client run ends here, so the task finishes
            // without a fault and nothing in this class starts it again.
            Logger.Error("An unknown exception has occurred.", ex);
        }
    }

    public void StopScanning()
    {
        m_cancellationTokenSource.Cancel();
        // After disposal, a second Cancel would throw ObjectDisposedException, so each runner is
        // stopped once.
        m_cancellationTokenSource.Dispose();
    }

    public static void ReservedHook()
    {
    }

    private void MainProcess()
    {
        // Parameterless overload used by the task; it supplies a new default ScanConfig.
        MainProcess(new ScanConfig());
    }

    #endregion
}
