/*
 * Subclasses the SnmpSharpNet Pdu and, in each constructor, replaces the request ID with a value
 * from one static Random shared by all instances.
 */
using System;
using SnmpSharpNet;

namespace Ralvorix.Service.Domain
{
    [CLSCompliant(false)]
    public class FixedPdu : Pdu
    {
        private static readonly Random _rand = new Random();

        public FixedPdu() : base()
        {
            // Next() returns a value from 0 up to but not including int.MaxValue.
            _requestId.Value = _rand.Next();
        }

        public FixedPdu(PduType type) : base(type)
        {
            _requestId.Value = _rand.Next();
        }

        public FixedPdu(SnmpSharpNet.VbCollection vbs) : base(vbs)
        {
            _requestId.Value = _rand.Next();
        }
    }
}
