// Stand-in for SnmpSharpNet's value types (library not to be had here), written from the
// project's callers (SnmpProvider, FixedPdu).
namespace SnmpSharpNet
{
	/// <summary>A value in an SNMP reply; Type is its ASN.1 tag.</summary>
	public class AsnType
	{
		public byte Type { get; set; }
	}

	/// <summary>A signed 32-bit integer value.</summary>
	public class Integer32 : AsnType
	{
		public Integer32()
		{
			Type = SnmpConstants.SMI_INTEGER;
		}

		public int Value { get; set; }
	}

	public static class SnmpConstants
	{
		public const byte SMI_INTEGER = 0x02;
		public const byte SMI_OBJECTID = 0x06;

		/// <summary>The value an agent answers past the last object of its MIB view (RFC 3416).</summary>
		public const byte SMI_ENDOFMIBVIEW = 0x82;
	}

	public enum SnmpVersion
	{
		V1,
		V2c,
		V3
	}
}
