/*
 * License record tied to a ServerId, naming product, unit label and license, with a Users list
 * that stays null until assigned.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Exchange
{
    public class ExchangeLicense
    {
        public ExchangeLicense() { }

        public int Id { get; set; }
        public int ServerId { get; set; }
        public string ProductName { get; set; }
        public string UnitLabel { get; set; }
        public string LicenseName { get; set; }
        public List<ExchangeUser> Users { get; set; }
    }
}
