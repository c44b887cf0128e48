// Stand-in for Rebex's mail message (paid Rebex library); the project uses it only as a type.
namespace Rebex.Mail
{
	public class MailMessage
	{
	}
}
