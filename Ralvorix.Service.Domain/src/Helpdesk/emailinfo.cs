/*
 * Collects ticket, history, note, user, agent and team ids, flags and id lists for one ticket
 * update, together with the MailClass messages attached to it. It is a plain holder: the
 * constructor sets nothing, so every List starts null, every int zero and every string null until
 * a caller fills them, and no property checks or derives any value. Because lists are handed out
 * by reference, code that reads a list and code that later adds to it share the same object.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Helpdesk.Enums;

namespace Ralvorix.Service.Domain.Helpdesk;

public class EmailInfo
{
	/// <summary>
	/// Backs TicketId; the field and property differ only in case.
	/// </summary>
	private int ticketid;
	private int histid;
	private int noteId;
	private int updaterUserId;
	private int updaterAgentId;
	private int clientUserId;
	private int clientAgentId;
	private int clientLanguageId;
	private int agentUserId;
	private int ticketAgentUserId;
	private int ticketAgentId;
	private int subscribedAgentId;
	private int subscribedAgentUserId;
	/// <summary>
	/// Backs TicketTeamId; there is no property named TeamId.
	/// </summary>
	private int teamId;
	private int ticketStateId;
	private int ticketTypeId;
	private int ticketPriority;
	/// <summary>
	/// agentInitiated and unauthorized back the properties Agentinitiated and Unauthorised, so
	/// search by those spellings when tracing uses.
	/// </summary>
	private bool agentInitiated;
	private bool unauthorized;

	private bool isPersonal;
	private bool updaterIsAgentInSameTeam;
	/// <summary>
	/// This and the other lists stay null until assigned; calling AllClientsUserId.Add on a fresh
	/// instance throws NullReferenceException.
	/// </summary>
	private List<int> allClientsUserId;
	private List<int> allCcClientsUserId;
	private List<int> allRelatedAgentsAgentId;
	private List<int> allRelatedAgentsUserId;
	private List<int> allAgentList;
	private List<int> allAgentUserIdList;
	private List<int> allUpdaterUserId;
	private List<int> skipUserIdList;
	private List<int> updaterTeamList;
	/// <summary>
	/// Defaults to DateTime.MinValue until set.
	/// </summary>
	private System.DateTime dateChanged;
	private HistoryType type;
	private EmailStyle style;
	/// <summary>
	/// Each entry pairs a UserType and a ReplyType with a Rebex MailMessage.
	/// </summary>
	private List<MailClass> mailClassLists;
	/// <summary>
	/// Backs AccountID, spelled with a capital D, unlike EmailAccount.AccountId.
	/// </summary>
	private int accountId;
	private string aliasEmail;

	public EmailInfo()
	{
		// no-op
	}

	public int TicketId { get => ticketid; set => ticketid = value; }
	public int HistId { get => histid; set => histid = value; }
	public int NoteId { get => noteId; set => noteId = value; }
	public int UpdaterUserId { get => updaterUserId; set => updaterUserId = value; }
	public int UpdaterAgentId { get => updaterAgentId; set => updaterAgentId = value; }
	public int ClientUserId { get => clientUserId; set => clientUserId = value; }
	public int ClientAgentId { get => clientAgentId; set => clientAgentId = value; }
	public int ClientLanguageId { get => clientLanguageId; set => clientLanguageId = value; }
	public int AgentUserId { get => agentUserId; set => agentUserId = value; }
	public int TicketAgentUserId { get => ticketAgentUserId; set => ticketAgentUserId = value; }
	public int TicketAgentId { get => ticketAgentId; set => ticketAgentId = value; }
	public int SubscribedAgentId { get => subscribedAgentId; set => subscribedAgentId = value; }
	public int SubscribedAgentUserId { get => subscribedAgentUserId; set => subscribedAgentUserId = value; }
	public int TicketTeamId { get => teamId; set => teamId = value; }
	public int TicketStateId { get => ticketStateId; set => ticketStateId = value; }
	public int TicketTypeId { get => ticketTypeId; set => ticketTypeId = value; }
	public int TicketPriority { get => ticketPriority; set => ticketPriority = value; }
	public bool Agentinitiated { get => agentInitiated; set => agentInitiated = value; }
	public bool Unauthorised { get => unauthorized; set => unauthorized = value; }

	public bool IsPersonal { get => isPersonal; set => isPersonal = value; }
	public bool UpdaterIsAgentInSameTeam { get => updaterIsAgentInSameTeam; set => updaterIsAgentInSameTeam = value; }
	public List<int> AllClientsUserId { get => allClientsUserId; set => allClientsUserId = value; }
	public List<int> AllCcClientsUserId { get => allCcClientsUserId; set => allCcClientsUserId = value; }
	public List<int> AllRelatedAgentsAgentId { get => allRelatedAgentsAgentId; set => allRelatedAgentsAgentId = value; }
	public List<int> AllRelatedAgentsUserId { get => allRelatedAgentsUserId; set => allRelatedAgentsUserId = value; }
	public List<int> AllAgentList { get => allAgentList; set => allAgentList = value; }
	public List<int> AllAgentUserIdList { get => allAgentUserIdList; set => allAgentUserIdList = value; }
	public List<int> AllUpdaterUserId { get => allUpdaterUserId; set => allUpdaterUserId = value; }
	public List<int> SkipUserIdList { get => skipUserIdList; set => skipUserIdList = value; }
	public List<int> UpdaterTeamList { get => updaterTeamList; set => updaterTeamList = value; }
	public System.DateTime DateChanged { get => dateChanged; set => dateChanged = value; }
	public HistoryType Type { get => type; set => type = value; }
	public EmailStyle Style { get => style; set => style = value; }
	public List<MailClass> MailClassLists { get => mailClassLists; set => mailClassLists = value; }
	public int AccountID { get => accountId; set => accountId = value; }
	public string AliasEmail { get => aliasEmail; set => aliasEmail = value; }
}
