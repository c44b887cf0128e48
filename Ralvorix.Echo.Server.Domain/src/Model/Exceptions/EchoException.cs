/*
 * Exceptions that carry a list of message objects, each with optional named parameters, in
 * addition to the base message. The single-string constructor wraps its text as the only entry.
 * The params constructor takes a root message and any number of entries. Static factories build
 * the common cases: most use the factory name as the text, and some append an id or a name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model.Exceptions
{
    public class ExceptionMessage
    {
        public string Message { get; }

        public Dictionary<string, object> Parameters { get; set; }

        public ExceptionMessage(string message = null)
        {
            Message = message;
            // Parameters starts as an empty dictionary, so callers can add entries without a null
            // check.
            Parameters = new Dictionary<string, object>();
        }

        /// <summary>
        /// Builds a message whose text is the factory name and that has no parameters.
        /// </summary>
        public static ExceptionMessage AssetGroupContainsChildren()
        {
            return new ExceptionMessage("AssetGroupContainsChildren");
        }
    }

    public class EchoException : ApplicationException
    {
        public List<ExceptionMessage> Messages { get; set; }

        /// <summary>
        /// True when at least one message is present; Any throws if Messages has been set to null.
        /// </summary>
        public bool HasErrors => Messages.Any();

        public EchoException(string message) : base(message)
        {
            Messages = new List<ExceptionMessage>
            {
                new ExceptionMessage(message)
            };
        }

        public EchoException(string rootMessage, params ExceptionMessage[] messages) : base(rootMessage)
        {
            // Passing only a root message gives an empty array, and passing null explicitly gives
            // an empty list; in both cases HasErrors is false.
            Messages = messages?.ToList() ?? new List<ExceptionMessage>();
        }

        public static EchoException AssetAgentKeyCombinationNotValid()
        {
            return new EchoException("AssetAgentKeyCombinationNotValid");
        }

        public static EchoException AssetDoesNotExist()
        {
            return new EchoException("AssetDoesNotExist");
        }

        /// <summary>
        /// The Guid follows a colon and a space in the text; CompanyIsNotEnabled and the two agent
        /// factories use the same form.
        /// </summary>
        public static EchoException CompanyIsNotValid(Guid companyId)
        {
            return new EchoException($"CompanyIsNotValid: {companyId}");
        }

        public static EchoException CompanyIsNotEnabled(Guid companyId)
        {
            return new EchoException($"CompanyIsNotEnabled: {companyId}");
        }

        public static EchoException EntityDoesNotExist(string entityName)
        {
            // The name is appended with no separator, so entityName Asset gives
            // EntityDoesNotExistAsset.
            return new EchoException("EntityDoesNotExist" + entityName);
        }

        public static EchoException AssetIsNotEnabled()
        {
            return new EchoException("AssetIsNotEnabled");
        }

        public static EchoException InstallerNotFoundForVersion(string version)
        {
            // The version string is likewise appended directly, without a separator.
            return new EchoException("InstallerNotFoundForVersion" + version);
        }

        public static EchoException EntityNotRelatedToCompany()
        {
            return new EchoException("EntityNotRelatedToCompany");
        }

        public static EchoException CompanyHasNoDefaultGroupAvailable()
        {
            return new EchoException("CompanyHasNoDefaultGroupAvailable");
        }

        public static EchoException AssetGroupDoesNotExist()
        {
            return new EchoException("AssetGroupDoesNotExist");
        }

        public static EchoException CompanyDoesNotExist()
        {
            return new EchoException("CompanyDoesNotExist");
        }

        public static EchoException AssetGroupCannotBeDeleted()
        {
            return new EchoException("AssetGroupCannotBeDeleted");
        }

        public static EchoException AgentIsNotValid(Guid agentKey)
        {
            return new EchoException($"AgentIsNotValid: {agentKey}");
        }

        public static EchoException AgentIsNotEnabled(Guid agentKey)
        {
            return new EchoException($"AgentIsNotEnabled: {agentKey}");
        }
    }
}
