/*
 * Plain holder that ties a company id to an email and an order reference; each property reads and
 * writes its field directly, with no validation and no defaults beyond the type's own.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model {
    public class CompanyInfo
    {

        private Guid _companyId;
        public Guid CompanyId {
            get => _companyId;
            set => _companyId = value;
        }

        private string _email;

        public string Email {
            get => _email;
            set => _email = value;
        }

        private string _orderReference;
        public string OrderReference {
            get => _orderReference;
            set => _orderReference = value;
        }
    }
}
