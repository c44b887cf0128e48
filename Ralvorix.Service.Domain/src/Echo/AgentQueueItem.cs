/*
 * Reads single values out of scan text and wraps one queued scan behind a single way to get the
 * scan string. The scan is held either as compressed bytes with an asset Guid, or as plain text
 * with a caller-given identifier. The static helpers find a marker and return the whole line that
 * follows it, logging and falling back when a search fails. Items can only be built through the
 * two factory methods, which fix whether GetScanData decompresses or returns text as is.
 */
using System;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Domain.Echo;

public static class AgentScanXmlUtils
{
	/// <summary>
	/// Returns the line right after the first line holding "&lt;INSTALLATION". For
	/// "a&lt;INSTALLATION x&gt;\r\nPC-01\r\nb" with a "\r\n" newline, num lands on the break after
	/// the tag line and moves past it, num2 finds the next break, and the result is "PC-01". A -1
	/// from any search makes the next IndexOf or Substring throw, which sends control to the
	/// fallback below.
	/// </summary>
	public static string GetComputerUniqueFromXml(string xml)
	{
		try
		{
			int num = xml.IndexOf("<INSTALLATION");
			num = xml.IndexOf("<INSTALLATION", num, StringComparison.OrdinalIgnoreCase);
			num = xml.IndexOf(Environment.NewLine, num, StringComparison.Ordinal);
			// Skips the whole newline sequence, whatever its length.
			num += Environment.NewLine.Length;
			int num2 = xml.IndexOf(Environment.NewLine, num, StringComparison.Ordinal);
			return xml.Substring(num, num2 - num);
		}
		catch (Exception ex)
		{
			Logger.DBG(ex, "Method GetAgentUniqueFromXml, second check needed.");
		}
		string[] array = xml.Split('\n');
		string text = string.Empty;
		try
		{
			if (array.Length > 5)
			{
				text = MyStrings.Mid(array[3], 23);
				text = MyStrings.Mid(text, text.IndexOf(Environment.NewLine));
			}
		}
		catch (Exception ex2)
		{
			Logger.DBG(ex2, "Method GetAgentUniqueFromXml, old fallback failed.");
		}
		return text;
	}

	/// <summary>
	/// Searches for "&lt;?xml version" only after "&lt;VERSION_PROLOG " and returns the next whole
	/// line. A missing marker makes the following search throw, which is logged and leaves the
	/// empty string.
	/// </summary>
	public static string GetLsAgentVersionFromXml(string xml)
	{
		string text = string.Empty;
		try
		{
			int i = xml.IndexOf("<VERSION_PROLOG ");
			i = xml.IndexOf("<?xml version", i, StringComparison.OrdinalIgnoreCase);
			i = xml.IndexOf(Environment.NewLine, i, StringComparison.Ordinal) + Environment.NewLine.Length;
			int startIndex = xml.IndexOf(Environment.NewLine, i, StringComparison.Ordinal);
			text = xml.Substring(i, startIndex - i);
		}
		catch (Exception ex)
		{
			Logger.DBG(ex, "Method GetLsAgentVersionFromXml, Check failed.");
		}
		return text;
	}
}

public class AgentQueueItem
{
	public string Identifier { get; private set; }

	public bool IsCompressed { get; private set; }

	public byte[] CompressedData { get; private set; }

	public string UncompressedData { get; private set; }

	public LsAgentScanSource LsAgentScanSource { get; private set; }

	public Guid AssetId { get; private set; }

	public string LsAgentVersion { get; set; }

	public DateTime ScanDate { get; set; }

	public bool FromLsAgent { get; private set; }

	public static AgentQueueItem CreateForLsAgent(Guid assetId, byte[] compressedBytes, LsAgentScanSource lsAgentScanSource, DateTime scanDate)
	{
		return new AgentQueueItem
		{
			Identifier = assetId.ToString(),
			AssetId = assetId,
			CompressedData = compressedBytes,
			LsAgentScanSource = lsAgentScanSource,
			FromLsAgent = true,
			IsCompressed = true,
			ScanDate = scanDate
		};
	}

	public static AgentQueueItem CreateForLsPush(string identifier, string uncompressedData, DateTime scanDate)
	{
		return new AgentQueueItem
		{
			Identifier = identifier,
			AssetId = Guid.Empty,
			UncompressedData = uncompressedData,
			IsCompressed = false,
			FromLsAgent = false,
			ScanDate = scanDate
		};
	}

	private AgentQueueItem()
	{
	}

	/// <summary>
	/// Both arguments are checked even for an uncompressed item, so callers must pass a
	/// decompressor and an encoding either way. A compressed item's bytes go through
	/// decompressFunction and are then decoded with the given encoding.
	/// </summary>
	public string GetScanData(Func<byte[], byte[]> decompressFunction, System.Text.Encoding encoding)
	{
		if (decompressFunction == null)
		{
			throw new ArgumentNullException("decompressFunction");
		}
		if (encoding == null)
		{
			throw new ArgumentNullException("encoding");
		}
		if (!IsCompressed)
		{
			return UncompressedData;
		}
		return encoding.GetString(decompressFunction(CompressedData));
	}
}
