using System;

namespace Ralvorix.Echo.Client.SA.Wcf
{
    /// <summary>
    /// Invokes an operation of service contract T on a fresh channel.
    /// </summary>
    public interface IServiceInvoker
    {
        R InvokeService<T, R>(Func<T, R> invokeHandler) where T : class;

        void InvokeService<T>(Action<T> invokeHandler) where T : class;
    }
}
