/*
 * Wraps an SNMP agent behind abstract request methods and builds common queries on top of them.
 * Derived classes supply Get for a prepared Pdu, GetBulk, Valid and Version. Walk feeds the last
 * accepted OID back into Get round after round, using GetNext under version 1 and GetBulk
 * otherwise.
 */
using System;
using System.Collections.Generic;
using SnmpSharpNet;
// ReSharper disable All

namespace Ralvorix.Service.Domain {
#pragma warning disable CS0169
	[CLSCompliant(false)]
	public abstract class SnmpProvider {
		int timeout;

		public abstract bool Valid { get; }
		public abstract SnmpVersion Version { get; }

		public abstract Dictionary<SnmpSharpNet.Oid, AsnType> Get(Pdu pdu, string context = "");
		public abstract Dictionary<SnmpSharpNet.Oid, AsnType> GetBulk(string root, int expectedSize = 20);

		/// <summary>For derived constructors.</summary>
		protected SnmpProvider() { }
		protected SnmpProvider(int timeout) { Timeout = timeout; }

		public int Timeout {
			get { return timeout; }
			set { timeout = value; }
		}

		#region Helpers

		/// <summary>
		/// Returns null when the provider returns null or its result has no entry keyed by the
		/// requested OID.
		/// </summary>
		public AsnType Get(string oid, string context = "") {
			var pdu   = new Pdu(PduType.Get);
			var reqOid = new SnmpSharpNet.Oid(oid);
			pdu.VbList.Add(reqOid);
			Dictionary<SnmpSharpNet.Oid, AsnType> ret = Get(pdu, context);
			return ret != null && ret.ContainsKey(reqOid) ? ret[reqOid] : null;
		}

		/// <summary>
		/// A null or empty list returns an empty dictionary without calling the provider.
		/// </summary>
		public Dictionary<SnmpSharpNet.Oid, AsnType> Get(List<SnmpSharpNet.Oid> oidList, string context = "") {
			var pdu = new FixedPdu(PduType.Get);
			if (oidList == null || oidList.Count == 0) {
				return new Dictionary<SnmpSharpNet.Oid, AsnType>();
			}
			foreach (var oid in oidList) {
				pdu.VbList.Add(oid);
			}
			return Get(pdu, context);
		}

		public Dictionary<SnmpSharpNet.Oid, AsnType> Walk(SnmpSharpNet.Oid root, string context = "", int expectedSize = 20, int maxResults = int.MaxValue, IReadOnlyList<SnmpSharpNet.Oid> skipPrefixes = null) {
			FixedPdu pdu;

			if (Version == SnmpVersion.V1) {
				pdu = new FixedPdu(PduType.GetNext);
			} else {
				// Asks for one more repetition than expected, capped at 100: expectedSize 20 gives
				// 21, and 150 gives 100.
				var n = Math.Min(expectedSize + 1, 100);
				pdu = new FixedPdu { Type = PduType.GetBulk, MaxRepetitions = n, NonRepeaters = 0 };
			}

			var	oid = (SnmpSharpNet.Oid)root.Clone();
			var	ret = new Dictionary<SnmpSharpNet.Oid, AsnType>();
			while (oid != null) {
				// A nonzero request id is advanced before each round so successive requests
				// differ; zero stays zero.
				if (pdu.RequestId != 0) {
					pdu.RequestId += 1;
				}
				pdu.VbList.Clear();
				pdu.VbList.Add(oid);
				var results = Get(pdu, context);
				if (results == null || results.Count <= 0)
					break;
				foreach (var kvp in results) {
					// Ends the walk at the first result that is outside the root subtree, equal to
					// the OID just requested, or marked end of MIB view.
					if (!(root.IsRootOf(kvp.Key) && oid != kvp.Key && kvp.Value.Type != SnmpConstants.SMI_ENDOFMIBVIEW)) {
						oid = null;
						break;
					}
					var skipPrefix = GetFirstMatchingRange(skipPrefixes, kvp.Key);

					if (skipPrefix == null) {
						// A key that was already collected ends the walk, so repeated answers
						// cannot loop forever.
						if (ret.ContainsKey(kvp.Key)) {
							oid = null;
							break;
						}
						oid = kvp.Key;
						ret.Add(kvp.Key, kvp.Value);
						if (ret.Count >= maxResults) {
							oid = null;
							break;
						}
					} else {
						oid = GetNextOidInRange(skipPrefix);
						if (oid == null || !root.IsRootOf(oid)) {
							oid = null;
						}

						// Leaving the batch drops its remaining entries, which may lie inside the
						// skipped range; the next round restarts past it.
						break;
					}
				}
			}
			return ret;
		}

		public Dictionary<SnmpSharpNet.Oid, AsnType> Walk(string root, string context = "", int expectedSize = 20, int maxResults = int.MaxValue, IReadOnlyList<SnmpSharpNet.Oid> skipPrefixes = null) {
			return Walk(new SnmpSharpNet.Oid(root), context, expectedSize, maxResults, skipPrefixes);
		}

		private static SnmpSharpNet.Oid GetFirstMatchingRange(IReadOnlyList<SnmpSharpNet.Oid> ranges, SnmpSharpNet.Oid key) {
			if (ranges == null) {
				return null;
			}

			foreach (var range in ranges) {
				if (range.IsRootOf(key)) {
					return range;
				}
			}

			return null;
		}

		/// <summary>
		/// Adds one to the last component, so 1.3.6.1.2.1.2 becomes 1.3.6.1.2.1.3; returns null
		/// when that component is already uint.MaxValue.
		/// </summary>
		private static SnmpSharpNet.Oid GetNextOidInRange(SnmpSharpNet.Oid range) {
			var rangeStr = range.ToString();
			var lastIdx = rangeStr.LastIndexOf('.');
			var prefix = rangeStr.Substring(0, lastIdx+1);
			var idxPostfix = uint.Parse(rangeStr.Substring(lastIdx+1));

			if (idxPostfix == uint.MaxValue) {
				return null;
			}
			var nextStr = prefix + (idxPostfix+1).ToString();
			return new SnmpSharpNet.Oid(nextStr);
		}
		#endregion
	}
#pragma warning restore CS0169
}
