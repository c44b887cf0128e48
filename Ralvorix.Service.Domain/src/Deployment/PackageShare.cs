/*
 * Holds the path, user name, password and optional encryption hash for a package share, with no
 * logic of its own.
 */
namespace Ralvorix.Service.Domain.Deployment
{
  public class PackageShare
  {
    public PackageShare()
    {
    }

    public string Path { get; set; }

    public string Username { get; set; }

    public string Password { get; set; }

    public int? EncryptionHash { get; set; }
  }
}
