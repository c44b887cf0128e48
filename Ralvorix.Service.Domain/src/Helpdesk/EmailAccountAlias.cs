/*
 * Pairs a display name with an email address, both set by the constructor and changeable later
 * without checks.
 */
namespace Ralvorix.Service.Domain.Helpdesk;

public class EmailAccountAlias
{
	private string displayname;
	private string email;

	public EmailAccountAlias(string displayname, string email)
	{
		Displayname = displayname;
		Email = email;
	}

	public string Displayname
	{ 
		get => displayname;
		set => displayname = value;
	}

	public string Email
	{ 
		get => email;
		set => email = value;
	}
}
