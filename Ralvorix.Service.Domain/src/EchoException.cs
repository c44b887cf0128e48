/*
 * Base exception for Echo failures, derived from ApplicationException, with static factories that
 * return new instances carrying fixed messages for asset, company and installer failures.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class EchoException : ApplicationException
    {
        /// <summary>
        /// Every message passes through Replace, so the longer prefix shown is shortened to the
        /// second one before reaching the base class; a null message throws here.
        /// </summary>
        public EchoException(string message) : base(message.Replace("LSServiceENT.Echo.WebFarmClient.","LSServiceEnt.")) { }
        public static EchoException AssetDoesNotExists()
        {
            return new EchoException("Specified asset doesn't exist in Ralvorix");
        }
        public static EchoException CompanyIsNotValid()
        {
            return new EchoException("CompanyIsNotValid");
        }
        public static EchoException AssetIsNotEnabled()
        {
            return new EchoException("Specified asset isn't enabled in Ralvorix to perform the specified action.");
        }
        public static EchoException InstallerNotFoundForVersion()
        {
            return new EchoException("No installer could be configured for the requested LsAgent version");
        }
    }
}
