// Stand-in for Rebex's logging interface (paid Rebex library): the members the project's
// RebexLogger implements and the Ssh stand-in calls.
namespace Rebex
{
	/// <summary>Receives log messages of the level set in Level and above.</summary>
	public interface ILogWriter
	{
		LogLevel Level { get; set; }

		void Write(LogLevel level, Type objectType, int objectId, string area, string message);

		void Write(LogLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length);
	}

	/// <summary>From least to most severe.</summary>
	public enum LogLevel
	{
		Debug,
		Info,
		Warning,
		Error
	}
}
