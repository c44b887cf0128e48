/*
 * Pairs a database name with a journal recipient, both as strings.
 */
namespace Ralvorix.Service.Domain.Exchange
{
    public class JournalRecipient
    {
        public JournalRecipient() { }

        public string Database { get; set; }
        public string Recipient { get; set; }
    }
}
