/*
 * Exception type that only forwards its message, inner exception and serialization data to
 * System.Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Ralvorix.Service.Utilities.Exceptions;

/// <summary>
/// Represents errors that occur during AirWatch management.
/// </summary>
[Serializable()]
public class AirWatchException : System.Exception
{
	public AirWatchException(string message)
		: base(message)
	{

	}

	public AirWatchException(string message, System.Exception innerException)
		: base(message, innerException)
	{

	}

	/// <summary>
	/// Rebuilds the exception from SerializationInfo when it is deserialized.
	/// </summary>
	protected AirWatchException(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{

	}
}
