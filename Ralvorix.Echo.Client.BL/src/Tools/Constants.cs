namespace Ralvorix.Echo.Shared.Tools
{
    public static class Constants
    {
        /// <summary>
        /// Prefix of the agent's service registration; the version follows it (RegistryCleanup).
        /// Lower case, because RegistryCleanup compares case-sensitively and Mono's registry gives
        /// subkey names in lower case.
        /// </summary>
        public const string AGENT_SERVICE_NAME = "lsagent";

        /// <summary>
        /// The agent's core library beside the executable; its file version is the agent's version.
        /// </summary>
        public const string AGENT_SERVICE_CORE_DLL = "Ralvorix.Echo.Client.BL.dll";
    }
}
