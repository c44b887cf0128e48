/*
 * Holds ticket values such as user, agent and updater names, emails and ids, subject, state, type,
 * reply type and language id, most of them as strings. Only TicketId and LanguageId are ints,
 * defaulting to zero; every other member defaults to null until set, and nothing here formats or
 * validates them.
 */
namespace Ralvorix.Service.Domain.Helpdesk;

public class ReplaceClass
{
	private string username;
	private string agentname;
	private string updatername;
	private string useremail;
	private string agentemail;
	private string updateremail;
	/// <summary>
	/// These ids are strings, unlike the int ids in EmailInfo, so any conversion is left to whoever
	/// fills them.
	/// </summary>
	private string ticketuserId;
	private string ticketagentId;
	private string ticketupdaterId;

	private int ticketId;
	private string subject;
	/// <summary>
	/// State and type are each kept twice, as an id string and as a separate name string, and
	/// nothing keeps the two in step.
	/// </summary>
	private string ticketstateId;
	private string tickettypeId;
	private string ticketstate;
	private string tickettype;
	/// <summary>
	/// A string here, while MailClass keeps ReplyType as an enum value.
	/// </summary>
	private string replyType;

	private int languageid;

	public ReplaceClass()
	{ }

	public string UserName { get => username; set => username = value; }
	public string AgentName { get => agentname; set => agentname = value; }
	/// <summary>
	/// Property casing varies, as in Updatername, Useremail and Agentemail, and differs from the
	/// lowercase fields behind them.
	/// </summary>
	public string Updatername { get => updatername; set => updatername = value; }
	public string Useremail { get => useremail; set => useremail = value; }
	public string Agentemail { get => agentemail; set => agentemail = value; }
	public string Updateremail { get => updateremail; set => updateremail = value; }
	public string TicketUserId { get => ticketuserId; set => ticketuserId = value; }
	public string TicketAgentId { get => ticketagentId; set => ticketagentId = value; }
	public string TicketUpdaterId { get => ticketupdaterId; set => ticketupdaterId = value; }

	public int TicketId { get => ticketId; set => ticketId = value;	}
	public string Subject { get => subject; set => subject = value; }
	public string TicketStateId { get => ticketstateId; set => ticketstateId = value; }
	public string TicketTypeId { get => tickettypeId; set => tickettypeId = value; }
	public string TicketState { get => ticketstate; set => ticketstate = value; }
	public string TicketType { get => tickettype; set => tickettype = value; }
	public string ReplyType { get => replyType; set => replyType = value; }
	public int LanguageId { get => languageid; set => languageid = value; }
}
