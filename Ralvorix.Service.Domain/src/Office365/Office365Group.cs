/*
 * Holds a group of an organization with its object id, description, mail settings, proxy address
 * text and member users.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Office365;

public class Office365Group : IEntity
{
    public int Id { get; set; }
    public Guid ObjectId { get; set; }
    public int OrganizationId { get; set; }
    public string DisplayName { get; set; }
    public string Description { get; set; }
    public bool MailEnabled { get; set; }
    public bool SecurityEnabled { get; set; }
    public string Mail { get; set; }
    public string MailNickname { get; set; }
    public string ProxyAddresses { get; set; }

    /// <summary>
    /// The constructor starts Users as an empty list, so members can be added at once; the setter
    /// can still replace the list later.
    /// </summary>
    public Office365Group()
    {
        Users = new List<Office365User>();
    }

    public List<Office365User> Users { get; set; }

}
