/*
 * Helpers that walk an exception's InnerException chain to its deepest link and report that link's
 * message.
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions
{
    public static class ExceptionExtension
    {
        public static string GetInnermostExceptionMessage(this Exception e, string message = "")
        {
            Exception innermostException = e.GetInnermostException();
            // The innermost exception has no InnerException, so its own Message is used, or an
            // empty string if that is null.
            string innermostExceptionMessage = innermostException.InnerException?.Message ?? innermostException.Message ?? string.Empty;

            if (!string.IsNullOrEmpty(message))
            {
                // Given "Load failed", the result is that text, a newline, then the innermost
                // message.
                return message + Environment.NewLine + innermostExceptionMessage;
            }

            return innermostExceptionMessage;
        }

        public static Exception GetInnermostException(this Exception e)
        {
            Exception originException = e;

            while (originException.InnerException != null)
            {
                originException = originException.InnerException;
            }

            return originException;
        }
    }
}
