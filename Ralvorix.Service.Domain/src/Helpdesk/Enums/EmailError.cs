using System.ComponentModel;

namespace Ralvorix.Service.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Enum that containts the different error codes that might be generated from processing emails.
    /// </summary>
    public enum EmailError
    {
        /// <summary>
        /// No error, everything was successful.
        /// </summary>
        none = 0,
        /// <summary>
        /// Unknown error, an exception was triggered.
        /// </summary>
        unknownError,
        /// <summary>
        /// Unable to connect to the email server (error with hostname or port connection).
        /// </summary>
        connectionError,
        /// <summary>
        /// The specified inbox folder in the settings could not be found in the email server.
        /// </summary>
        [Description("Inbox folder not found")]
        inboxFolderNotFound,
        /// <summary>
        /// The specified archive folder in the settings could not be found in the email server.
        /// </summary>
        archiveFolderNotFound,
        /// <summary>
        /// The specified trash folder in the settings could not be found in the email server.
        /// </summary>
        trashFolderNotFound,
        /// <summary>
        /// Unable to login to the email server (error with username and password).
        /// </summary>
        loginError,
        /// <summary>
        /// The data passed to StringExtention.Decrypt returned an empty or broken string with the encryption key of the product meaning: key has been changed, invalid data set. (Not used for incoming but for outgoing)
        /// </summary>
        wrongEncryptionKey,
        /// <summary>
        /// Unable to connect to the outgoing email server (error with hostname or port connection).
        /// </summary>
        outgoingConnectionError,
        /// <summary>
        /// Unable to login to the outgoing email server (error with username and password).
        /// </summary>
        outgoingLoginError,
        /// <summary>
        /// Unable to connect to the outgoing email server (TLS/SSL error).
        /// </summary>
        outgoingsecurityError,
        /// <summary>
        /// Unable to connect to the outgoing email server due to an issue with the username, password or SSL.
        /// </summary>
        outgoingUserPasswordSSLError,
        /// <summary>
        /// Unable to process the outgoing emails due to an issue with the alias
        /// </summary>
        outgoingAliasError,
        /// <summary>
        /// Unable to process the emails due to an issue with the client's email and the authentication token
        /// </summary>
        incomingProcessingClientAndAuthenticationToken,
        /// <summary>
        /// Unable to process the emails due to an issue with the client's email and the authentication token
        /// </summary>
        outgoingProcessingClientAndAuthenticationToken
    }
}
