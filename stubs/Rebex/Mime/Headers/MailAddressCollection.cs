// Stand-in for Rebex's mail address list (paid Rebex library); the project uses it only as a type.
namespace Rebex.Mime.Headers
{
	public class MailAddressCollection
	{
	}
}
