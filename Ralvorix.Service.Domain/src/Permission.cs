/*
 * Holds a named permission with an icon and its roles; Roles starts as an empty list.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain
{
    public class Permission
    {
        public Permission()
        {
            Roles = new List<Role>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public List<Role> Roles { get; set; }
        public string Icon { get; set; }
    }
}
