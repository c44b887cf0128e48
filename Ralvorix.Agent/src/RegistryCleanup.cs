/*
 * Deletes the service registry keys of agent versions other than the running one under HKLM
 * SYSTEM\CurrentControlSet\Services. On a 64-bit OS the 64-bit registry view is searched first.
 * The 32-bit view is searched only when the OS is 32-bit or when the 64-bit view held no key
 * starting with the agent service name.
 */
using System.Diagnostics.CodeAnalysis;
using Ralvorix.Service.Logging;
using Microsoft.Win32;
using System;
using Ralvorix.Echo.Shared.Tools;

public static class RegistryCleanup
{
    #region Methods

    /// <summary>
    /// Removes all services with a wrong version number.
    /// </summary>
    /// <param name="aCurrentVersionNumber">The current version number.</param>
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    public static void RemoveStaleRegistryKeys(string aCurrentVersionNumber)
    {
        // Without a version, no current service name can be formed, so the method removes nothing.
        if (string.IsNullOrEmpty(aCurrentVersionNumber))
        {
            return;
        }

        // Records whether the 64-bit view held any agent key, current or stale; this decides
        // whether the 32-bit view is searched afterwards.
        bool servicesExist = false;

        //Get the name of the current agent service
        string currentAgentServiceName = Constants.AGENT_SERVICE_NAME + aCurrentVersionNumber;

        Logger.Debug("[AgentServiceCleaner::RemoveWrongAgentServices] Checking used registry");

        //Check if the windows operating system is 64bit
        if (Environment.Is64BitOperatingSystem)
        {
            Logger.Debug("[AgentServiceCleaner::RemoveWrongAgentServices] OS is 64 bits, checking 64 and 32 bits registry");

            //Check ALL entries in the 64bit registry
            string sub64Key = @"SYSTEM\CurrentControlSet\Services";
            using (RegistryKey registry64Key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                                    .OpenSubKey(sub64Key, true))
            {
                foreach (string serviceName in registry64Key.GetSubKeyNames())
                {
                    // Prefix match: with version 1.2, the key named the service name followed by
                    // 1.2 is kept, and one ending in 1.1 is deleted; both set servicesExist.
                    if (serviceName.StartsWith(Constants.AGENT_SERVICE_NAME))
                    {
                        servicesExist = true;
                        if (serviceName != currentAgentServiceName)
                        {
                            // Passing false makes a key that has already disappeared be ignored
                            // instead of raising an exception.
                            registry64Key.DeleteSubKeyTree(serviceName, false);
                        }
                    }
                }
            }
        }

        if (!servicesExist)
        {
            Logger.Debug("[AgentServiceCleaner::RemoveWrongAgentServices] OS is 32 bits, checking 32 bits registry");

            //Check the 32bit registry for matching services
            string sub32Key = @"SYSTEM\CurrentControlSet\Services";
            using (RegistryKey registry32Key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                                    .OpenSubKey(sub32Key, true))
            {
                foreach (string serviceName in registry32Key.GetSubKeyNames())
                {
                    if (serviceName.StartsWith(Constants.AGENT_SERVICE_NAME) &&
                        serviceName != currentAgentServiceName)
                    {
                        registry32Key.DeleteSubKeyTree(serviceName, false);
                    }
                }
            }
        }
    }

    #endregion
}
