/*
 * A mail message shape that uses Graph SDK types for the body and recipients, with attachments
 * held as a page of FileAttachment objects.
 */
using Microsoft.Graph;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Helpdesk.MsGraph
{
    public class MsGraphMessage
    {
        public MsGraphMessageAttachmentsCollectionPage Attachments { get; set; }

        public string Subject { get; set; }
        public ItemBody Body { get; set; }

        public string Id { get; set; }

        public Recipient From { get; set; }

        public object ParentFolderId { get; set; }

        public IEnumerable<Recipient> ToRecipients { get; set; }
        public IEnumerable<Recipient> CcRecipients { get; set; }
    }

    /// <summary>
    /// This class adds no members; it only gives CollectionPage&lt;FileAttachment&gt; a named type.
    /// </summary>
    public class MsGraphMessageAttachmentsCollectionPage : Microsoft.Graph.CollectionPage<Microsoft.Graph.FileAttachment>
    {

    }
}
