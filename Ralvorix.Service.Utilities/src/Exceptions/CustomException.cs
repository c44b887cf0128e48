/*
 * Serializable exception with no added state; each constructor forwards to System.Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Ralvorix.Service.Utilities.Exceptions;

[Serializable()]
public class CustomException : System.Exception
{
	public CustomException(string message)
		: base(message)
	{

	}

	public CustomException(string message, System.Exception innerException)
		: base(message, innerException)
	{

	}

	/// <summary>
	/// Rebuilds the exception during deserialization.
	/// </summary>
	protected CustomException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{

	}
}
