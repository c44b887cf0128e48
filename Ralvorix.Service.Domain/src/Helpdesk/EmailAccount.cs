/*
 * Holds the settings and the last-attempt state of one mail account, with separate incoming and
 * outgoing blocks for server login, client id, tenant id and secret credentials, and protocol
 * choice. The enum-typed properties are views over byte-backed properties, so the byte values are
 * the stored state and setting either side changes the same value. InboxFolders is likewise a view
 * over the single delimited string InboxFoldersString. Clone builds a new instance from these
 * values and shares the Aliases reference with the source.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Domain.Helpdesk.Enums;

namespace Ralvorix.Service.Domain.Helpdesk;

public class EmailAccount
{
	public EmailAccount()
	{
		// Goes through the InboxFolders setter, so a new account ends with InboxFoldersString null
		// rather than an empty string.
		InboxFolders = Array.Empty<string>();
	}

	public int AccountId { get; set; }
	public string? Address { get; set; }
	public string? DisplayName { get; set; }

	/// <summary>
	/// Clone does not assign this or Default, so a copy has PasswordKeyHash null and Default false.
	/// </summary>
	public int? PasswordKeyHash { get; set; }

	public int? SslIncoming { get; set; }
	public bool? AuthenticationIncoming { get; set; }
	public bool? Default { get; set; } = false;
	public bool NoIncoming { get; set; }
	public Guid? ClientIdIncoming { get; set; }
	public Guid? TenantIdIncoming { get; set; }
	public string? ClientSecretIncoming { get; set; }
	public Guid? AzureUserIdIncoming { get; set; }

	public Guid? ClientIdOutgoing { get; set; }
	public Guid? TenantIdOutgoing { get; set; }
	public string? ClientSecretOutgoing { get; set; }
	public Guid? AzureUserIdOutgoing { get; set; }

	public string? UsernameIncoming { get; set; }
	public string? PasswordIncoming { get; set; }
	public string? ServerIncoming { get; set; }
	public int ServerPortIncoming { get; set; }

	public int? SslOutgoing { get; set; }
	public bool? AuthenticationOutgoing { get; set; }

	public bool NoOutgoing { get; set; }

	public IEnumerable<EmailAccountAlias>? Aliases { get; set; }
	public string? UsernameOutgoing { get; set; }
	public string? UsernameOutgoingReal { get; set; }
	public string? PasswordOutgoing { get; set; }
	public string? ServerOutgoing { get; set; }
	public int ServerPortOutgoing { get; set; }

	public string? InboxFoldersString { get; set; }
	public int? GraphEndpointIncoming { get; set; }
	public int? GraphEndpointOutgoing { get; set; }

	public IEnumerable<string> InboxFolders
	{
		get
		{
			// A null string reads as no folders, matching what the setter stores for an empty
			// list.
			if (InboxFoldersString is null)
			{
				return Array.Empty<string>();
			}

			// Splits on "[:]", so "Inbox[:]Support" yields two names. Empty segments are kept.
			return InboxFoldersString.Split(new[] { "[:]" }, StringSplitOptions.None);
		}
		// Any throws on a null value, so callers must pass an empty sequence to clear. Example:
		// setting ["Inbox","Support"] stores "Inbox[:]Support", while setting an empty list stores
		// null.
		set => InboxFoldersString = value.Any() ? string.Join("[:]", value) : null;
	}

	public string? ArchiveFolder { get; set; }
	public string? TrashFolder { get; set; }

	public IncomingMailProtocol Protocol
	{
		// The byte is cast without a range check, so a stored byte that matches no member still
		// reads back as that number.
		get => (IncomingMailProtocol)ProtocolByte;
		set => ProtocolByte = (byte)value;
	}

	/// <summary>
	/// This byte, not Protocol, is the stored value; Protocol only converts on each read and write.
	/// </summary>
	public byte ProtocolByte { get; set; }

	public OutgoingMailProtocol ProtocolOutgoing
	{
		get => (OutgoingMailProtocol)ProtocolOutgoingByte;
		set => ProtocolOutgoingByte = (byte)value;
	}

	public byte ProtocolOutgoingByte { get; set; }

	public DateTime LastChanged { get; set; }
	public DateTime? LastTried { get; set; }

	public EmailError? LastIncomingError
	{
		// A null byte reads as no error; any other byte is cast to EmailError without a check.
		get => LastIncomingErrorByte.HasValue ? (EmailError?)LastIncomingErrorByte : null;
		set => LastIncomingErrorByte = value.HasValue ? (byte?)value.Value : null;
	}

	public byte? LastIncomingErrorByte { get; set; }

	public EmailError? LastOutgoingError
	{
		get => LastOutgoingErrorByte.HasValue ? (EmailError?)LastOutgoingErrorByte : null;
		set => LastOutgoingErrorByte = value.HasValue ? (byte?)value.Value : null;
	}

	public byte? LastOutgoingErrorByte { get; set; }

	/// <summary>
	/// The copy is shallow: Aliases is the same collection object. Folders pass through the
	/// InboxFolders getter and setter, so "A[:]B" splits into two names and is joined back to
	/// "A[:]B", and a null string stays null.
	/// </summary>
	public EmailAccount Clone()
	{
		return new EmailAccount
		{
			AccountId = AccountId,
			Address = Address,
			DisplayName = DisplayName,
			SslIncoming = SslIncoming,
			AuthenticationIncoming = AuthenticationIncoming,
			NoIncoming = NoIncoming,
			UsernameIncoming = UsernameIncoming,
			PasswordIncoming = PasswordIncoming,
			ServerIncoming = ServerIncoming,
			ServerPortIncoming = ServerPortIncoming,
			SslOutgoing = SslOutgoing,
			AuthenticationOutgoing = AuthenticationOutgoing,
			NoOutgoing = NoOutgoing,
			Aliases = Aliases,
			UsernameOutgoing = UsernameOutgoing,
			UsernameOutgoingReal = UsernameOutgoingReal,
			PasswordOutgoing = PasswordOutgoing,
			ServerOutgoing = ServerOutgoing,
			ServerPortOutgoing = ServerPortOutgoing,
			InboxFolders = InboxFolders,
			ArchiveFolder = ArchiveFolder,
			TrashFolder = TrashFolder,
			Protocol = Protocol,
			ProtocolOutgoing = ProtocolOutgoing,
			LastChanged = LastChanged,
			LastTried = LastTried,
			LastIncomingError = LastIncomingError,
			LastOutgoingError = LastOutgoingError,
			ClientIdIncoming = ClientIdIncoming,
			TenantIdIncoming = TenantIdIncoming,
			ClientSecretIncoming = ClientSecretIncoming,
			AzureUserIdIncoming = AzureUserIdIncoming,
			ClientIdOutgoing = ClientIdOutgoing,
			TenantIdOutgoing = TenantIdOutgoing,
			ClientSecretOutgoing = ClientSecretOutgoing,
			AzureUserIdOutgoing = AzureUserIdOutgoing,
			GraphEndpointIncoming = GraphEndpointIncoming,
			GraphEndpointOutgoing = GraphEndpointOutgoing
		};
	}
}
