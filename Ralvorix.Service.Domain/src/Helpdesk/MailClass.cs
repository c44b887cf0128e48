/*
 * Pairs a Rebex MailMessage with a UserType and a ReplyType; EmailInfo.MailClassLists holds lists
 * of these. The constructor stores all three without checks, and each can be replaced afterwards.
 */
using Ralvorix.Service.Domain.Helpdesk.Enums;
using Rebex.Mail;

namespace Ralvorix.Service.Domain.Helpdesk;

public class MailClass
{
	private UserType id;
	private ReplyType replyType;
	private MailMessage email;

	public MailClass(UserType id, ReplyType replyType, MailMessage email)
	{
		Id = id;
		ReplyType = replyType;
		Email = email;
	}

	public UserType Id { get => id; set => id = value; }
	public ReplyType ReplyType { get => replyType; set => replyType = value; }

	public MailMessage Email { get => email; set => email = value; }
}
