using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Security;
using log4net;

namespace Ralvorix.Echo.Client.SA.Wcf
{
	/// <summary>
	/// Channel Factory Manager
	/// </summary>
	public class ChannelFactoryManager : IDisposable
	{
		/// <summary>
		/// WCF Factories
		/// </summary>
		private static readonly Dictionary<int, ChannelFactory> Factories = new Dictionary<int, ChannelFactory>();

		/// <summary>
		/// All methods are treadsafe
		/// </summary>
		private static readonly object SyncRoot = new Object();

		/// <summary>
		/// The logger
		/// </summary>
		private static readonly ILog Logger = LogManager.GetLogger(typeof(ChannelFactoryManager));
		/// <summary>
		/// Both suffixes start with a dot, so "CN=*.ralvorix.com" or "CN=api.ralvorix.com" matches
		/// but "CN=ralvorix.com" does not.
		/// </summary>
		private const string RalvorixCertificate = ".ralvorix.com";
		private const string AzureCertificate = ".azurewebsites.net";

		private static readonly RemoteCertificateValidationCallback ChainedServerCertValidationCallback;

		/// <summary>
		/// Runs once per process before first use. It replaces the process-wide callback, so every
		/// HTTPS connection in the process goes through the domain check, not only WCF channels.
		/// </summary>
		static ChannelFactoryManager()
		{
			//Keep a handle on previous cert validation receiver.
			ChainedServerCertValidationCallback = ServicePointManager.ServerCertificateValidationCallback;
			Logger.Debug("Attach ServerCertificateValidationCallback");
			ServicePointManager.ServerCertificateValidationCallback = OnValidateServerCertificate;
		}

		/// <summary>
		/// A ServerCertificateValidationCallback Delegate is called before opening any Https connection.
		/// By Chaining a called handler we can validate the server certificate and deny connection if certificate is invalid.
		/// </summary>
		/// <param name="sender">Object</param>
		/// <param name="certificate"></param>
		/// <param name="chain"></param>
		/// <param name="sslPolicyErrors"></param>
		/// <returns></returns>
		private static bool OnValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
			Logger.Debug("ServicePointManager.ServerCertificateValidationCallback");
			try
			{
				// The domain check runs first. A mismatch rejects the connection whatever
				// sslPolicyErrors says or the previous callback would decide. A null certificate
				// throws ArgumentNullException, which is not caught here.
				ValidateServerCertificate(certificate);
			}
			catch (SecurityNegotiationException securityNegotiationException)
			{
				Logger.Debug("Error in ValidateServerCertificate", securityNegotiationException);
				return false;
			}

			if (null == ChainedServerCertValidationCallback)
			{
				// With no earlier callback, the connection is accepted only when the platform's
				// own chain and name checks reported no error.
				return sslPolicyErrors == SslPolicyErrors.None;
			}

			// Otherwise the earlier callback has the final say once the domain matches.
			return ChainedServerCertValidationCallback(sender, certificate, chain, sslPolicyErrors);
		}

		private static void ValidateServerCertificate(X509Certificate certificate)
		{
			if (certificate == null)
			{
				throw new ArgumentNullException("certificate");
			}
			var certificateInfo = new CertificateInfo(certificate);
			if (!IsValidCertificate(certificateInfo))
			{
				throw new SecurityNegotiationException(
					string.Format("Not the server certificate we expected: {0}", certificateInfo));
			}			
		}

		private static bool IsValidCertificate(CertificateInfo certificate)
		{
			var allowedCertificates = new[] { RalvorixCertificate, AzureCertificate };
			// Only the subject's common name is matched, lowercased, so "CN=API.Ralvorix.COM, O=Ralvorix"
			// still ends with ".ralvorix.com".
			var commonName = Array.Find(certificate.Subject.ToLowerInvariant().Split(','), p => p.Trim().StartsWith("cn=")) ?? string.Empty;
			return Array.Exists(allowedCertificates, c => commonName.Trim().EndsWith(c));
		}

		/// <summary>
		/// Gets a newly created instance of T that is bound to the end point defined
		/// in the wrapper's configuration file.
		/// </summary>
		/// <typeparam name="T">Service contract type</typeparam>
		/// <returns>Newly created instance of a type that implements <see cref="ICommunicationObject" />.</returns>
		public virtual T CreateChannel<T>() where T : class
		{
			// "*" tells WCF to take the first endpoint in configuration whose contract matches T.
			return CreateChannel<T>("*");
		}

		/// <summary>
		/// Gets a newly created instance of T that is bound to the named end point defined
		/// in the wrapper's configuration file.
		/// </summary>
		/// <param name="endpointConfigurationName">Name of endpoint configuration.</param>
		/// <typeparam name="T">Service contract type</typeparam>
		/// <returns>Newly created instance of a type that implements <see cref="ICommunicationObject" />.</returns>
		public virtual T CreateChannel<T>(string endpointConfigurationName) where T : class
		{
			return CreateChannel<T>(endpointConfigurationName, null);
		}

		/// <summary>
		/// Gets a newly created instance of T that is bound to the named end point defined
		/// in the wrapper's configuration file.
		/// </summary>
		/// <param name="endpointConfigurationName">Name of endpoint configuration.</param>
		/// <param name="endpointAddress"></param>
		/// <typeparam name="T">Service contract type</typeparam>
		/// <returns>Newly created instance of a type that implements <see cref="ICommunicationObject" />.</returns>
		public virtual T CreateChannel<T>(string endpointConfigurationName, string endpointAddress) where T : class
		{
			// Each call returns a new channel from the shared factory. The Faulted handler is
			// attached per channel.
			var channel = GetFactory<T>(endpointConfigurationName, endpointAddress).CreateChannel();
				((IClientChannel) channel).Faulted += ChannelFaulted;
			return channel;
		}

		/// <summary>Gets a ChannelFactory based on the config file for type T.</summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="endpointConfigurationName">Name of endpoint configuration.</param>
		/// <param name="endpointAddress"></param>
		/// <returns></returns>
		protected virtual ChannelFactory<T> GetFactory<T>(string endpointConfigurationName, string endpointAddress) where T : class
		{
			// Unique high performant way without boxing
			var hash = unchecked((((typeof(T).GetHashCode() * 397) ^ (endpointConfigurationName ?? string.Empty).GetHashCode()) * 397) ^ (endpointAddress ?? string.Empty).GetHashCode());

			// The cache is keyed by the contract type, endpoint name and address and is static,
			// so it is shared across all manager instances.
			lock (SyncRoot) // ensure that no concurrency errors can occur
			{
				ChannelFactory factory;
				if (Factories.TryGetValue(hash, out factory))
					return factory as ChannelFactory<T>;

				// The factory is created and opened inside the lock, so concurrent first calls for
				// one T open a single factory.
				factory = CreateFactoryInstance<T>(endpointConfigurationName, endpointAddress);				
				Factories.Add(hash, factory);

				return factory as ChannelFactory<T>;
			}
		}

		private ChannelFactory CreateFactoryInstance<T>(string endpointConfigurationName, string endpointAddress)
		{
			Logger.Debug($"CreateFactoryInstance for endpoint {endpointAddress}, {endpointConfigurationName}");
			
			ChannelFactory factory = null;

			if (!string.IsNullOrEmpty(endpointAddress))
			{
				if (!endpointAddress.ToLowerInvariant().StartsWith("http"))
				{
					endpointAddress = $"https://{endpointAddress}";
				}
				// 104857600 = 100 × 1024 × 1024 bytes, so received messages such as update files
				// are capped at 100 MiB. Sends and receives each time out after 5 minutes.
				var basicHttpsBindingFromAddress = new BasicHttpsBinding
					{
						Security = { Mode = BasicHttpsSecurityMode.Transport },
						MaxReceivedMessageSize = 104857600,
						SendTimeout = new TimeSpan(0, 0, 5, 0),
						ReceiveTimeout = new TimeSpan(0, 0, 5, 0)
					};
				Logger.Debug($"Using factory with configuration parameters {endpointAddress}, {endpointConfigurationName}");
				factory = new ChannelFactory<T>(basicHttpsBindingFromAddress,
					new EndpointAddress(endpointAddress));
			}
			else {
				// With no address, binding and address come from the application's configuration
				// under this endpoint name.
				factory = new ChannelFactory<T>(endpointConfigurationName);
			}
		
			// Attached before Open, so a fault during or after opening removes the factory from
			// the cache.
			factory.Faulted += FactoryFaulted;
			factory.Open();			
			
			return factory;
		}

		/// <summary>
		/// Event issued when the channel is faulted
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void ChannelFaulted(object sender, EventArgs e)
		{
			// Close is tried first, and Abort releases the channel when Close throws, as it does
			// on a faulted object.
			var channel = (IClientChannel) sender;
			try
			{
				channel.Close();
			}
			catch (Exception)
			{
				channel.Abort();
			}

			Logger.Warn("Exc_ChannelFailure");
		}

		/// <summary>
		/// Event issued when the channel factory is faulted
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private static void FactoryFaulted(object sender, EventArgs args)
		{
			var factory = (ChannelFactory) sender;
			try
			{
				factory.Close();
			}
			catch (Exception)
			{
				factory.Abort();
			}

			// Remove the faulted factory from the pool
			var genericArgs = factory.GetType().GetGenericArguments();
			// The entry is found by reference, since the key also depends on the endpoint name
			// and address used when it was cached.
			if (genericArgs.Length == 1)
			{
				foreach (var entry in Factories)
				{
					if (ReferenceEquals(entry.Value, factory))
					{
						Factories.Remove(entry.Key);
						break;
					}
				}
			}

			Logger.Warn("Exc_ChannelFactoryFailure");
		}

		#region IDisposable

		/// <summary>Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.</summary>
		public void Dispose()
		{
			// Factories is static, so disposing any instance closes the factories shared by every
			// ChannelFactoryManager.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">Disposing</param>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
				return;

			lock (SyncRoot) // ensure that no concurrency errors can occur
			{
				// The loop only reads the dictionary. Clearing waits until after it, so the
				// enumeration is not modified.
				foreach (var hash in Factories.Keys)
				{
					var factory = Factories[hash];
					try
					{
						factory.Close();
					}
					catch (Exception)
					{
						factory.Abort();
					}
				}

				Factories.Clear();
			}
		}

		#endregion
	}
}
