// Stand-in for SnmpSharpNet's Oid (library not to be had here), written from the project's
// callers: SnmpProvider.Walk compares, clones and tests OIDs for subtrees.
namespace SnmpSharpNet
{
	/// <summary>An object identifier such as "1.3.6.1.2.1.1". Two Oids with the same arcs are equal.</summary>
	public class Oid : AsnType, ICloneable
	{
		private readonly uint[] _arcs;

		/// <summary>Parses the dotted form; a leading dot is allowed.</summary>
		public Oid(string value)
		{
			Type = SnmpConstants.SMI_OBJECTID;
			_arcs = value.TrimStart('.').Split('.').Select(uint.Parse).ToArray();
		}

		private Oid(uint[] arcs)
		{
			Type = SnmpConstants.SMI_OBJECTID;
			_arcs = arcs;
		}

		/// <summary>True when other lies below this Oid: it starts with all of this Oid's arcs and has more.</summary>
		public bool IsRootOf(Oid other)
		{
			if (other == null || other._arcs.Length <= _arcs.Length)
				return false;
			for (var i = 0; i < _arcs.Length; i++)
				if (_arcs[i] != other._arcs[i])
					return false;
			return true;
		}

		public object Clone()
		{
			return new Oid((uint[])_arcs.Clone());
		}

		public override string ToString()
		{
			return string.Join(".", _arcs);
		}

		public override bool Equals(object obj)
		{
			return obj is Oid other && _arcs.SequenceEqual(other._arcs);
		}

		public override int GetHashCode()
		{
			var hash = 17;
			foreach (var arc in _arcs)
				hash = hash * 31 + (int)arc;
			return hash;
		}

		public static bool operator ==(Oid left, Oid right)
		{
			return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
		}

		public static bool operator !=(Oid left, Oid right)
		{
			return !(left == right);
		}
	}
}
