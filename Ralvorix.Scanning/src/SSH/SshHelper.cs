/*
 * Creates Rebex Ssh clients that accept any encryption and key-exchange algorithm. GetSshServer
 * uses one of these clients to read the identification string that a remote SSH server sends when
 * it connects.
 */
using Ralvorix.Service.Logging;
using Rebex.Net;
using System;

namespace Ralvorix.Scanning.SSH
{
	public class SshHelper
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SshHelper"/> class.
		/// </summary>
		public SshHelper()
		{
		}

		/// <summary>
		/// Creates a new ssh session
		/// </summary>
		/// <returns>new helpers ssh class</returns>
		public Ssh CreateNewSsh()
		{
			var rebexSsh = new Ssh();

			var sshParameters = rebexSsh.Settings.SshParameters;
			sshParameters.EncryptionAlgorithms = SshEncryptionAlgorithm.Any;
			sshParameters.KeyExchangeAlgorithms = SshKeyExchangeAlgorithm.Any;

			return rebexSsh;
		}

		public string GetSshServer(string ipAddress, int port)
		{
			RebexConfig.InitializeRebexLicense();
			var sshHelper = new SshHelper();
			using (var rebexSsh = sshHelper.CreateNewSsh())
			{
				try
				{
					rebexSsh.Timeout = Convert.ToInt32(30000); // 30 sec
					rebexSsh.Connect(ipAddress, port);

					// The identification is returned only when a session exists and the string is
					// not blank. In every other case, including after a logged connection error,
					// the method returns null.
					if (rebexSsh.Session != null && !string.IsNullOrWhiteSpace(rebexSsh.Session.ServerIdentification))
					{
						Logger.DBG("SshHelper - GetSshServer - SSHSERVER: " + rebexSsh.Session.ServerIdentification);
						return rebexSsh.Session.ServerIdentification;
					}
				}
				catch (Exception ex)
				{
					Logger.Error("SshHelper - GetSshServer - Unable to retrieve SSH Server version.", ex);
				}
				finally
				{
					// Disconnect runs on every path, including after the return above, and its own
					// failure is only logged so it cannot replace the result.
					try
					{
						rebexSsh.Disconnect();
					}
					catch (Exception ex)
					{
						Logger.Error(ex);
					}
				}
				return null;
			}
		}
	}
}
