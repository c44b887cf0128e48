/*
 * Checks the SNMP walk against a fake agent built over a fixed, ordered table of OIDs. Each test
 * builds a TableAgent, calls Walk with a root and sometimes expectedSize, maxResults or
 * skipPrefixes, then compares the OIDs returned. TableAgent answers Get with the rows that follow
 * the requested OID. Rows marked with "!" and the Loop flag recreate an end of MIB view and an
 * agent that wraps around.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Domain;
using SnmpSharpNet;
using Xunit;

namespace Ralvorix.Tests.Domain
{
    public class SnmpWalkTests
    {
        // An agent over a fixed table: GetBulk answers the next MaxRepetitions rows after the
        // requested OID; Loop makes it answer the first row again after the last one.
        private class TableAgent : SnmpProvider
        {
            /// <summary>
            /// Rows stay in the order the constructor receives them, so tests must list OIDs in
            /// ascending numeric order; Get relies on that order when it takes the rows after a
            /// match.
            /// </summary>
            private readonly List<KeyValuePair<Oid, AsnType>> _rows;
            public bool Loop;

            public TableAgent(params string[] oids)
            {
                // A trailing "!" is stripped from the OID and gives the row the end-of-MIB-view
                // type; every other row is typed as an integer.
                _rows = oids.Select(o => new KeyValuePair<Oid, AsnType>(new Oid(o.TrimEnd('!')),
                    new AsnType { Type = o.EndsWith("!") ? SnmpConstants.SMI_ENDOFMIBVIEW : SnmpConstants.SMI_INTEGER })).ToList();
            }

            public override bool Valid => true;
            public override SnmpVersion Version => SnmpVersion.V2c;
            public override Dictionary<Oid, AsnType> GetBulk(string root, int expectedSize = 20) => null;

            public override Dictionary<Oid, AsnType> Get(Pdu pdu, string context = "")
            {
                var asked = pdu.VbList[0].Oid.ToString();
                // Finds the first row whose OID is numerically greater than the one asked for. If
                // none is greater, because the asked OID is the last row or beyond it, start is
                // -1.
                var start = _rows.FindIndex(r => Compare(r.Key.ToString(), asked) > 0);
                if (start < 0)
                    return Loop ? _rows.Take(1).ToDictionary(r => r.Key, r => r.Value) : new Dictionary<Oid, AsnType>();
                // Answers at most MaxRepetitions consecutive rows, so a walk with small requests
                // needs several round trips to cover the table.
                return _rows.Skip(start).Take(pdu.MaxRepetitions).ToDictionary(r => r.Key, r => r.Value);
            }

            /// <summary>
            /// Compares OIDs part by part as numbers, so "1.3.6.1.2.1.4.20" sorts after
            /// "1.3.6.1.2.1.4.3", not before it as text would. When all shared parts are equal, the
            /// shorter OID is smaller: "1.3.6.1.2.1.1" against "1.3.6.1.2.1.1.1" gives -1.
            /// </summary>
            private static int Compare(string a, string b)
            {
                // uint.Parse throws on an empty or non-numeric part, so every OID in a test must
                // be plain dotted numbers.
                var x = a.Split('.').Select(uint.Parse).ToArray();
                var y = b.Split('.').Select(uint.Parse).ToArray();
                for (var i = 0; i < x.Length && i < y.Length; i++)
                    if (x[i] != y[i])
                        return x[i].CompareTo(y[i]);
                return x.Length.CompareTo(y.Length);
            }
        }

        private static string[] Keys(Dictionary<Oid, AsnType> result) => result.Keys.Select(k => k.ToString()).ToArray();

        [Fact]
        public void WalkStopsAtTheEndOfTheSubtree()
        {
            var agent = new TableAgent("1.3.6.1.2.1.1.1", "1.3.6.1.2.1.1.2", "1.3.6.1.2.1.1.3", "1.3.6.1.2.1.2.1");

            // The last row lies under 1.3.6.1.2.1.2, outside the walked root, so it must not be
            // returned. With expectedSize 1 the walk has to keep asking until it crosses that
            // boundary.
            Assert.Equal(new[] { "1.3.6.1.2.1.1.1", "1.3.6.1.2.1.1.2", "1.3.6.1.2.1.1.3" }, Keys(agent.Walk("1.3.6.1.2.1.1", expectedSize: 1)));
        }

        [Fact]
        public void WalkStopsAtEndOfMibViewLoopAndMaxResults()
        {
            // The "!" row ends the walk: neither it nor the row after it appears.
            Assert.Equal(new[] { "1.3.6.1.2.1.1.1" }, Keys(new TableAgent("1.3.6.1.2.1.1.1", "1.3.6.1.2.1.1.2!", "1.3.6.1.2.1.1.3").Walk("1.3.6.1.2.1.1")));

            var looping = new TableAgent("1.3.6.1.2.1.1.1", "1.3.6.1.2.1.1.2") { Loop = true };
            // With Loop set, the agent answers the first row again after the last one. The walk
            // still returns only the two distinct rows instead of repeating.
            Assert.Equal(2, looping.Walk("1.3.6.1.2.1.1", expectedSize: 0).Count);

            // maxResults caps the result at two of the three rows in the subtree.
            Assert.Equal(2, new TableAgent("1.3.6.1.2.1.1.1", "1.3.6.1.2.1.1.2", "1.3.6.1.2.1.1.3").Walk("1.3.6.1.2.1.1", maxResults: 2).Count);
        }

        [Fact]
        public void WalkJumpsOverSkippedRanges()
        {
            var agent = new TableAgent("1.3.6.1.2.1.4.1", "1.3.6.1.2.1.4.20.1", "1.3.6.1.2.1.4.20.2", "1.3.6.1.2.1.4.21.1", "1.3.6.1.2.1.4.22.1");

            var result = agent.Walk("1.3.6.1.2.1.4", skipPrefixes: new[] { new Oid("1.3.6.1.2.1.4.20"), new Oid("1.3.6.1.2.1.4.22") });

            // 4.20.1 and 4.20.2 fall under the first skipped prefix and 4.22.1 under the second.
            // 4.21.1, between them, is kept.
            Assert.Equal(new[] { "1.3.6.1.2.1.4.1", "1.3.6.1.2.1.4.21.1" }, Keys(result));
        }
    }
}
