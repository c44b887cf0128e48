using System;
using System.IO;

namespace Ralvorix.Tests.Utilities
{
    /// <summary>
    /// Runs a check in a fresh AppDomain whose app config is the given XML, so ConfigurationManager
    /// and the static state of the code under test start anew; the check stores its answer with
    /// AppDomain.CurrentDomain.SetData("result", ...).
    /// </summary>
    internal static class ConfiguredDomain
    {
        public static object Run(string configXml, CrossAppDomainDelegate check)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test-" + Guid.NewGuid() + ".config");
            File.WriteAllText(path, configXml);
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = path };
            var domain = AppDomain.CreateDomain("configured", null, setup);
            try
            {
                domain.DoCallBack(check);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(path);
            }
        }
    }
}
