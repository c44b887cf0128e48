/*
 * Extensions that follow an exception's InnerException chain to its deepest exception and report
 * that message, optionally prefixed.
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions;

public static class ExceptionExtension
{
	public static string GetInnermostExceptionMessage(this Exception e, string message = "")
	{
		Exception innermostException = e.GetInnermostException();
		string text = innermostException.InnerException?.Message ?? innermostException.Message;
		if (text == null)
		{
			text = string.Empty;
		}
		// A non-empty prefix goes on its own line above the message.
		if (!string.IsNullOrEmpty(message))
		{
			return message + Environment.NewLine + text;
		}
		return text;
	}

	public static Exception GetInnermostException(this Exception e)
	{
		while (e.InnerException != null)
		{
			e = e.InnerException;
		}
		return e;
	}
}
