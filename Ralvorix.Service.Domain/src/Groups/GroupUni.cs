/*
 * Holds a group's name, SID and creation date, and lists the Group rows that link assets to it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Groups
{
    public class GroupUni
    {
        public int Id { get; set; }

        public string Name { get; set; }
        public string SID { get; set; }
        public DateTime CreationDate { get; set; }

        public virtual List<Group> Groups { get; set; }
    }
}
