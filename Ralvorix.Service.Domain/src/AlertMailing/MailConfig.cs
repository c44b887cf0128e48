/*
 * Holds mail delivery settings as plain properties: SMTP server, port, sender, credentials and
 * alert switches, plus run state such as the last mailed and last tried times and an error code
 * with its text. A separate region keeps the identifiers and secret for a Graph client.
 */
using System;

namespace Ralvorix.Service.Domain.AlertMailing;

public class MailConfig
{
    public int ConfigId { get; set; }

    public string? ServerName { get; set; }

    public string? SmtpServer { get; set; }

    public int? SmtpPort { get; set; }

    public string? SmtpFrom { get; set; }

    public string? SmtpFromDisplay { get; set; }

    /// <summary>
    /// Nullable bool, so it has three states: true, false or unset.
    /// </summary>
    public bool? SmtpAuthenticate { get; set; }

    public string? SmtpUsername { get; set; }

    public string? SmtpPassword { get; set; }

    public bool? SendAlertReports { get; set; }

    public bool? SendEventAlerts { get; set; }

    public bool? SmtpUseSsl { get; set; }

    public bool? MailNow { get; set; }

    public DateTime? LastMailed { get; set; }

    public int? SmtpPasswordKeyHash { get; set; }

    public byte? SmtpSsl { get; set; }

    public int? Error { get; set; }

    public string? ErrorText { get; set; }

    public DateTime? LastTried { get; set; }

    public int? Protocol { get; set; }

    #region Graph properties

    public Guid? ClientId { get; set; } // Application ID aka client ID

    public Guid? TenantId { get; set; }

    public string? ClientSecret { get; set; }

    public int? GraphEndpoint { get; set; }

    #endregion
}
