/*
 * Groups three Rebex EWS folder ids for inbox, archive and trash; the constructor sets none, so
 * each stays at its default until assigned.
 */
using Rebex.Net;

namespace Ralvorix.Service.Domain.Helpdesk;

public class EwsFolderClass
{
	private EwsFolderId inboxId;
	private EwsFolderId archiveId;
	private EwsFolderId trashId;

	public EwsFolderClass()
	{ }

	public EwsFolderId InboxId { get => inboxId; set => inboxId = value; }
	public EwsFolderId ArchiveId { get => archiveId; set => archiveId = value; }
	public EwsFolderId TrashId { get => trashId; set => trashId = value; }
}
