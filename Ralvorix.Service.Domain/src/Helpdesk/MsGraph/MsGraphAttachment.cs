/*
 * Extends the Graph SDK attachment with a ContentBytes string held in a private field.
 */
namespace Ralvorix.Service.Domain.Helpdesk.MsGraph
{
    public class MsGraphAttachment : Microsoft.Graph.Attachment
    {
        private string _contentBytes;

        public string ContentBytes { get => _contentBytes; set => _contentBytes = value; }
    }
}
