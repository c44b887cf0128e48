namespace Ralvorix.Echo.Client.IBL
{
    public interface IEchoClient
    {
        /// <summary>
        /// The agent's loop; it returns only when the process ends.
        /// </summary>
        void RunLsAgentProcess();
    }
}
