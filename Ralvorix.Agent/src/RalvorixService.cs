/*
 * Hosts the agent as a Windows service. RunService waits three seconds and then hands one
 * RalvorixService to the service control manager; its constructor builds the ScanRunner before the
 * service starts. OnStart hooks unhandled-exception logging for the whole process and starts the
 * runner's background task, and OnStop cancels it.
 */
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.BL.Scanning.Windows;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Shared.Tools;
using Ralvorix.FeatureToggles;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Windows.CertificateScanning;
using Ralvorix.Scanning.Windows.DriverScanning;
using Ralvorix.Scanning.Windows.MsStore;
using Ralvorix.Scanning.Windows.Wmi;
using Ralvorix.Service.Logging;
using log4net;
using log4net.Config;

internal sealed class RalvorixService : ServiceBase
{
    private ScanRunner m_service;

    #region Constructors

    public RalvorixService()
    {
        InitializeComponent();

        m_service = new ScanRunner();
    }

    #endregion

    #region Methods

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    [MTAThread]
    public static void RunService()
    {
        // The 3000 ms pause happens before Run, so the process registers with the service control
        // manager only after this delay.
        const int millisecondsTimeout = 3 * 1000;
        Thread.Sleep(millisecondsTimeout);

        Logger.Info("Starting as a service");
        try
        {
            Run(new ServiceBase[]
                    {
                        new RalvorixService()
                    });
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            // Rethrowing after logging means a failing Run still ends the process with the
            // exception instead of it being swallowed.
            throw;
        }
    }

    private void m_service_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Logger.Error((Exception)e.ExceptionObject);
    }

    [DebuggerStepThrough]
    private void InitializeComponent()
    {
        ServiceName = Constants.AGENT_SERVICE_NAME;
    }

    protected override void OnStart(string[] args)
    {
        Logger.Info("Starting the agent service");

        // Subscribed before scanning starts, so any exception that is unhandled from this point on
        // reaches the log.
        AppDomain.CurrentDomain.UnhandledException += m_service_UnhandledException;

        m_service.StartScanning();
    }

    protected override void OnStop()
    {
        Logger.Info("Stopping the agent service");

        m_service.StopScanning();

        Logger.Info("The agent service is stopped");
    }

    #endregion
}
