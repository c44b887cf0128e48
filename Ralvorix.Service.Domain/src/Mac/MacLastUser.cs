/*
 * Holds a user's name, login time and IP address text.
 */
using System;

namespace Ralvorix.Service.Domain.Mac;

public class MacLastUser
{
	public string Name { get; set; }

	public DateTime Login { get; set; }

	public string IpAddress { get; set; }
}
