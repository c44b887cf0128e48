/*
 * Opens an SSH connection to the scanned asset only to read the server identification string,
 * which is stored on the asset's SSHServer property. Failures are logged and swallowed, and the
 * connection is disconnected in every case, with errors from disconnecting ignored.
 */
using System;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using Rebex.Net;

namespace Ralvorix.Scanning.SSH
{
    public class SshUtils
    {
        public SshUtils()
        {
        }

        public static void GetSshServer(IScanningAsset scanningAsset, int port = 22)
        {
            SshHelper sshHelper = new SshHelper();
            using (Ssh ssh = sshHelper.CreateNewSsh())
            {
                ssh.LogWriter = new RebexLogger(scanningAsset, LogSection.CollectIpScannerDetails);
                try
                {
                    // 30000 milliseconds gives the connect attempt a 30 second limit.
                    ssh.Timeout = Convert.ToInt32(30000);
                    ssh.Connect(scanningAsset.IpAddress, port);
                    // A missing session or blank identification leaves any earlier SSHServer value
                    // unchanged.
                    if (ssh.Session != null && !string.IsNullOrWhiteSpace(ssh.Session.ServerIdentification))
                    {
                        scanningAsset.SSHServer = ssh.Session.ServerIdentification;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("Could not create a SSH session for information gathering.", ex);
                }
                finally
                {
                    try
                    {
                        ssh.Disconnect();
                    }
                    catch { /* Do nothing. */ }
                }
            }
        }
    }
}
