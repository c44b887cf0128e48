using System;
using System.Diagnostics.CodeAnalysis;

using Ralvorix.Echo.Server.Domain.Model.Exceptions;


using System.ServiceModel;

namespace Ralvorix.Echo.Client.SA.Wcf
{
    /// <summary>
    /// WCF Service Invoker
    /// </summary>
    /// <typeparam name="T">Type of service the invoker will work with</typeparam>
    [SuppressMessage("Microsoft.Design", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Reviewed. Suppression is OK here.")]
    public class WcfServiceInvoker : IServiceInvoker
    {
        /// <summary>
        /// When null, channels use the endpoint configuration named after the contract.
        /// </summary>
        private readonly string _url;

        public WcfServiceInvoker(string url = null)
        {
            _url = url;
        }
        /// <summary>
        /// Factory Manager used to create new instances of services referenced by this invoker
        /// </summary>
        private static ChannelFactoryManager FactoryManager
        {
            get
            {
	            // Each access builds a new manager. Its factories still come from the static
	            // cache, so no factory is recreated per call.
	            return new ChannelFactoryManager();
            }
        }
        
        /// <summary>
        /// Invokes a service (T) and handles all communications errors.
        /// </summary>
        /// <seealso cref="IServiceInvoker.InvokeService{T}"/>
        /// <typeparam name="R">Type of service request</typeparam>
        /// <typeparam name="T">Type of service return value</typeparam>
        /// <param name="invokeHandler">Callback that handles the service call</param>
        public R InvokeService<T, R>(Func<T, R> invokeHandler) where T : class
        {
            // The name of the service we are about to invoke (used for the retrieval of the configuration data)
            var serviceName = typeof(T).Name.Substring(1);

            // Get a new service instance from the factory manager
			var serviceInstance = FactoryManager.CreateChannel<T>(serviceName, _url);
            // serviceName drops the contract name's first character, e.g. IAssetService becomes
            // AssetService. That name must match a configured endpoint when no URL is given.
            var communicationObject = (ICommunicationObject)serviceInstance;

            try
            {
                return invokeHandler(serviceInstance);
            }
            catch (FaultException ex) when (ex.GetType() == typeof(FaultException))
            {
				// Only a plain FaultException becomes an EchoException. Typed
				// FaultException<TDetail> and all other exceptions pass through unchanged.
				throw new EchoException(ex.Message);
            }
            finally
            {
                try
                {
                    // Close on a faulted channel throws, so a faulted one is left to the Faulted
                    // handler attached by ChannelFactoryManager.
                    if (communicationObject.State != CommunicationState.Faulted)
                    {
                        communicationObject.Close();
                    }
                }
                catch 
                {
                    // Abort releases the channel when Close fails, e.g. on timeout, so cleanup
                    // does not replace the call's result or exception.
                    communicationObject.Abort();
                }
            }
        }

        /// <summary>
        /// Invokes a service (T) without any return values and handles all communications errors. 
        /// </summary>
        /// <seealso cref="IServiceInvoker.InvokeService{T}"/>
        /// <typeparam name="T">Type of service</typeparam>
        /// <param name="invokeHandler">Callback that handles the service call</param>
        public void InvokeService<T>(Action<T> invokeHandler) where T : class
        {
            // Get a new service instance from the factory manager
			var serviceInstance = FactoryManager.CreateChannel<T>(typeof(T).Name.Substring(1), _url);
            var communicationObject = (ICommunicationObject)serviceInstance;

            try
            {
                invokeHandler(serviceInstance);
            }
            catch (FaultException ex) when (ex.GetType() == typeof(FaultException))
            {
	            throw new EchoException(ex.Message);
            }
            finally
            {
                try
                {
                    // Same cleanup rules as the returning overload.
                    if (communicationObject.State != CommunicationState.Faulted)
                    {
                        communicationObject.Close();
                    }
                }
                catch
                {
                    communicationObject.Abort();
                }
            }
        }
    }
}
