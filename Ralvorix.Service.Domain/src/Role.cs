/*
 * A named role whose permission list starts empty, not null.
 */
namespace Ralvorix.Service.Domain;

public class Role
{
    public Role()
    {
        Permissions = new List<Permission>();
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public List<Permission> Permissions { get; set; }
}
