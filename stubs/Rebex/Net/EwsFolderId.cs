// Stand-in for Rebex's Exchange folder id (paid Rebex library); the project uses it only as a type.
namespace Rebex.Net
{
	public class EwsFolderId
	{
	}
}
