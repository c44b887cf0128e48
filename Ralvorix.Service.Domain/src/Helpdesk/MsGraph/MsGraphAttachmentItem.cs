/*
 * Holds the metadata of one Microsoft Graph attachment: its type, content id, content type, inline
 * flag, name and size, with no field for the attachment's content.
 */
using Microsoft.Graph;

namespace Ralvorix.Service.Domain.Helpdesk.MsGraph;

public class MsGraphAttachmentItem
{
	private AttachmentType attachmentType;
	private string contentId;
	private string contentType;
	private bool isInline;
	private string name;
	/// <summary>
	/// Nullable, so an unknown size stays distinct from a size of zero.
	/// </summary>
	private int? size;

	public MsGraphAttachmentItem()
	{
	}

	public AttachmentType AttachmentType { get => attachmentType; set => attachmentType = value; }
	public string ContentId { get => contentId; set => contentId = value; }
	public string ContentType { get => contentType; set => contentType = value; }
	public bool IsInline { get => isInline; set => isInline = value; }
	public string Name { get => name; set => name = value; }
	public int? Size { get => size; set => size = value; }
}
