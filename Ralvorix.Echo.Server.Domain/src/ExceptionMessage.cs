/*
 * Holds a single detail entry for EchoException: an optional text fixed at construction plus a
 * mutable name-to-value parameter map, which starts empty on each new instance.
 */
using System.Collections.Generic;
using Ralvorix.Echo.Server.Domain.Resources;

namespace Ralvorix.Echo.Server.Domain {
    public class ExceptionMessage {
        private readonly string message;
        private Dictionary<string, object> parameters;

        public ExceptionMessage(string message = null) {
            this.message = message;
            this.Parameters = new Dictionary<string, object>();
        }

        public string Message => message;

        public Dictionary<string, object> Parameters {
            get => parameters;
            set => parameters = value;
        }

        /// <summary>
        /// Factory for the group-has-children case; it returns an entry with no parameters.
        /// </summary>
        public static ExceptionMessage AssetGroupContainsChildren() {
            return new ExceptionMessage(LanguageRes.SE_Error_AssetGroupContainsChildren);
        }
    }
}
