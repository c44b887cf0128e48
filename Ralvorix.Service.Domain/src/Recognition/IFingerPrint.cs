using System;

namespace Ralvorix.Service.Domain.Recognition
{
    /// <summary>
    /// Represents fingerprint data that the scanning servers generate about the asset
    /// and send to LEC for recognition.
    /// </summary>
    public interface IFingerPrint
    {
        /// <summary>
        /// Protocol and MessageType are raw ints, and Data holds the payload as text.
        /// </summary>
        int Id { get; set; }

        string MacAddress { get; set; }

        int Protocol { get; set; }

        int MessageType { get; set; }

        string Data { get; set; }

        /// <summary>
        /// IsDirty marks a fingerprint as changed.
        /// </summary>
        bool IsDirty { get; set; }

        DateTime LastChanged { get; set; }

        /// <summary>
        /// Method that creates a logging string that can be used in console output by this class and inherited classes.
        /// </summary>
        /// <param name="format">The message template.</param>
        /// <returns>A formatted logging string.</returns>
        string CreateLoggingMessage(string format);
    }
}
