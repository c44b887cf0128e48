// Stand-in for SnmpSharpNet's Pdu and its variable bindings (library not to be had here),
// written from the project's callers (SnmpProvider, FixedPdu).
namespace SnmpSharpNet
{
	public enum PduType
	{
		Get,
		GetNext,
		GetBulk
	}

	/// <summary>One SNMP request: its type, request id, bulk settings and the OIDs asked for.</summary>
	public class Pdu
	{
		protected Integer32 _requestId = new Integer32();

		public Pdu() : this(PduType.Get)
		{
		}

		public Pdu(PduType type)
		{
			Type = type;
		}

		/// <summary>A Get for the OIDs of vbs.</summary>
		public Pdu(VbCollection vbs) : this(PduType.Get)
		{
			VbList.AddRange(vbs);
		}

		public PduType Type { get; set; }

		public int RequestId
		{
			get { return _requestId.Value; }
			set { _requestId.Value = value; }
		}

		/// <summary>GetBulk: how many successors to return for each repeating OID.</summary>
		public int MaxRepetitions { get; set; }

		/// <summary>GetBulk: how many leading OIDs get one successor only.</summary>
		public int NonRepeaters { get; set; }

		public VbCollection VbList { get; } = new VbCollection();
	}

	/// <summary>An OID and its value; the value is null in a request.</summary>
	public class Vb
	{
		public Vb(Oid oid)
		{
			Oid = oid;
		}

		public Oid Oid { get; }

		public AsnType Value { get; set; }
	}

	public class VbCollection : List<Vb>
	{
		public void Add(Oid oid)
		{
			Add(new Vb(oid));
		}
	}
}
