/*
 * Domain exception that carries a root message, which becomes the base Exception.Message, plus a
 * list of ExceptionMessage detail entries. Static factories build each case from a localized
 * LanguageRes string, and the ones that take an id, name or version append it directly to that
 * text. Callers read Messages or HasErrors to get the detail entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Echo.Server.Domain.Resources;

namespace Ralvorix.Echo.Server.Domain {
    public class EchoException : ApplicationException {
        /// <summary>
        /// Backing list for Messages. The single-message constructor sets it to one entry, and the
        /// params constructor sets it to a copy of the given entries or to an empty list.
        /// </summary>
        private List<ExceptionMessage> messages;

        /// <summary>
        /// The same text serves as both the root message and the only entry, so HasErrors is true
        /// here and in every factory, since all of them call this constructor.
        /// </summary>
        public EchoException(string message) : base(message) {
            var list = new List<ExceptionMessage>();
            list.Add(new ExceptionMessage(message));
            this.Messages = list;
        }

        public EchoException(string rootMessage, params ExceptionMessage[] messages) : base(rootMessage) {
            // ToList copies the array, so later edits to the caller's array don't reach Messages.
            // An explicit null array becomes an empty list, and a call with no extra entries also
            // gives an empty list with HasErrors false.
            var tmp = messages?.ToList();
            if (tmp == null) {
                tmp = new List<ExceptionMessage>();
            }

            this.Messages = tmp;
        }


        public List<ExceptionMessage> Messages {
            get => messages;
            set => messages = value;
        }

        public bool HasErrors => Messages.Any();

        public static EchoException AssetDoesNotExist() {
            return new EchoException(LanguageRes.SE_Error_AssetNotExists);
        }

        public static EchoException CompanyIsNotValid(Guid companyId) {
            // The id is appended with no separator: the resource text is followed directly by the
            // Guid in its default hyphenated form.
            return new EchoException(LanguageRes.SE_Error_CompanyNotValid + companyId);
        }

        public static EchoException CompanyIsNotEnabled(Guid companyId) {
            return new EchoException(LanguageRes.SE_Error_CompanyNotEnabled + companyId);
        }

        public static EchoException EntityDoesNotExist(string entityName) {
            return new EchoException(LanguageRes.SE_Error_EntityNotExist + entityName);
        }

        public static EchoException AssetIsNotEnabled() {
            return new EchoException(LanguageRes.SE_Error_AssetNotEnabled);
        }

        public static EchoException InstallerNotFoundForVersion(string version) {
            return new EchoException(LanguageRes.SE_Error_InstallerNotFound + version);
        }

        public static EchoException EntityNotRelatedToCompany() {
            return new EchoException(LanguageRes.SE_Error_EntityNotRelated);
        }

        public static EchoException CompanyHasNoDefaultGroupAvailable() {
            return new EchoException(LanguageRes.SE_Error_CompanyNoDefaultGroup);
        }

        public static EchoException AssetGroupDoesNotExist() {
            return new EchoException(LanguageRes.SE_Error_AssetGroupNotExists);
        }

        public static EchoException CompanyDoesNotExist() {
            return new EchoException(LanguageRes.SE_Error_CompanyNotExist);
        }

        public static EchoException AssetGroupCannotBeDeleted() {
            return new EchoException(LanguageRes.SE_Error_AssetGroupNotDeleted);
        }

        public static EchoException AgentIsNotValid(Guid agentKey) {
            return new EchoException(LanguageRes.SE_Error_AgentNotValid + agentKey);
        }

        public static EchoException AgentIsNotEnabled(Guid agentKey) {
            return new EchoException(LanguageRes.SE_Error_AgentNotEnabled + agentKey);
        }
    }
}
