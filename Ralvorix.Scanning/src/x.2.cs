/*
 * Declares support types nested in x. There is a table of 205 static InstructionHandler slots, and
 * HandlerEntry pairs a byte code with a handler. MethodKey is a key built from a method and a
 * flag, StableComparer sorts key/value pairs and breaks ties by key, and DisposableState holds two
 * disposable resources. Each handler slot starts as null, the default for a static delegate field.
 * InstructionHandler receives the host x and a dn value, and Invoker has the shape of a late-bound
 * call on a target with an argument array.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed partial class x
{
    /// <summary>
    /// Holds 205 public static delegate slots, Handler000 to Handler204, one field each rather than
    /// an array.
    /// </summary>
    private static class HandlerTable
    {
        /// <summary>
        /// Invoking a slot before it is assigned throws NullReferenceException, since a static
        /// delegate field starts as null.
        /// </summary>
        public static InstructionHandler Handler000;

        public static InstructionHandler Handler001;

        public static InstructionHandler Handler002;

        public static InstructionHandler Handler003;

        public static InstructionHandler Handler004;

        public static InstructionHandler Handler005;

        public static InstructionHandler Handler006;

        public static InstructionHandler Handler007;

        public static InstructionHandler Handler008;

        public static InstructionHandler Handler009;

        public static InstructionHandler Handler010;

        public static InstructionHandler Handler011;

        public static InstructionHandler Handler012;

        public static InstructionHandler Handler013;

        public static InstructionHandler Handler014;

        public static InstructionHandler Handler015;

        public static InstructionHandler Handler016;

        public static InstructionHandler Handler017;

        public static InstructionHandler Handler018;

        public static InstructionHandler Handler019;

        public static InstructionHandler Handler020;

        public static InstructionHandler Handler021;

        public static InstructionHandler Handler022;

        public static InstructionHandler Handler023;

        public static InstructionHandler Handler024;

        public static InstructionHandler Handler025;

        public static InstructionHandler Handler026;

        public static InstructionHandler Handler027;

        public static InstructionHandler Handler028;

        public static InstructionHandler Handler029;

        public static InstructionHandler Handler030;

        public static InstructionHandler Handler031;

        public static InstructionHandler Handler032;

        public static InstructionHandler Handler033;

        public static InstructionHandler Handler034;

        public static InstructionHandler Handler035;

        public static InstructionHandler Handler036;

        public static InstructionHandler Handler037;

        public static InstructionHandler Handler038;

        public static InstructionHandler Handler039;

        public static InstructionHandler Handler040;

        public static InstructionHandler Handler041;

        public static InstructionHandler Handler042;

        public static InstructionHandler Handler043;

        public static InstructionHandler Handler044;

        public static InstructionHandler Handler045;

        public static InstructionHandler Handler046;

        public static InstructionHandler Handler047;

        public static InstructionHandler Handler048;

        public static InstructionHandler Handler049;

        public static InstructionHandler Handler050;

        public static InstructionHandler Handler051;

        public static InstructionHandler Handler052;

        public static InstructionHandler Handler053;

        public static InstructionHandler Handler054;

        public static InstructionHandler Handler055;

        public static InstructionHandler Handler056;

        public static InstructionHandler Handler057;

        public static InstructionHandler Handler058;

        public static InstructionHandler Handler059;

        public static InstructionHandler Handler060;

        public static InstructionHandler Handler061;

        public static InstructionHandler Handler062;

        public static InstructionHandler Handler063;

        public static InstructionHandler Handler064;

        public static InstructionHandler Handler065;

        public static InstructionHandler Handler066;

        public static InstructionHandler Handler067;

        public static InstructionHandler Handler068;

        public static InstructionHandler Handler069;

        public static InstructionHandler Handler070;

        public static InstructionHandler Handler071;

        public static InstructionHandler Handler072;

        public static InstructionHandler Handler073;

        public static InstructionHandler Handler074;

        public static InstructionHandler Handler075;

        public static InstructionHandler Handler076;

        public static InstructionHandler Handler077;

        public static InstructionHandler Handler078;

        public static InstructionHandler Handler079;

        public static InstructionHandler Handler080;

        public static InstructionHandler Handler081;

        public static InstructionHandler Handler082;

        public static InstructionHandler Handler083;

        public static InstructionHandler Handler084;

        public static InstructionHandler Handler085;

        public static InstructionHandler Handler086;

        public static InstructionHandler Handler087;

        public static InstructionHandler Handler088;

        public static InstructionHandler Handler089;

        public static InstructionHandler Handler090;

        public static InstructionHandler Handler091;

        public static InstructionHandler Handler092;

        public static InstructionHandler Handler093;

        public static InstructionHandler Handler094;

        public static InstructionHandler Handler095;

        public static InstructionHandler Handler096;

        public static InstructionHandler Handler097;

        public static InstructionHandler Handler098;

        public static InstructionHandler Handler099;

        public static InstructionHandler Handler100;

        public static InstructionHandler Handler101;

        public static InstructionHandler Handler102;

        public static InstructionHandler Handler103;

        public static InstructionHandler Handler104;

        public static InstructionHandler Handler105;

        public static InstructionHandler Handler106;

        public static InstructionHandler Handler107;

        public static InstructionHandler Handler108;

        public static InstructionHandler Handler109;

        public static InstructionHandler Handler110;

        public static InstructionHandler Handler111;

        public static InstructionHandler Handler112;

        public static InstructionHandler Handler113;

        public static InstructionHandler Handler114;

        public static InstructionHandler Handler115;

        public static InstructionHandler Handler116;

        public static InstructionHandler Handler117;

        public static InstructionHandler Handler118;

        public static InstructionHandler Handler119;

        public static InstructionHandler Handler120;

        public static InstructionHandler Handler121;

        public static InstructionHandler Handler122;

        public static InstructionHandler Handler123;

        public static InstructionHandler Handler124;

        public static InstructionHandler Handler125;

        public static InstructionHandler Handler126;

        public static InstructionHandler Handler127;

        public static InstructionHandler Handler128;

        public static InstructionHandler Handler129;

        public static InstructionHandler Handler130;

        public static InstructionHandler Handler131;

        public static InstructionHandler Handler132;

        public static InstructionHandler Handler133;

        public static InstructionHandler Handler134;

        public static InstructionHandler Handler135;

        public static InstructionHandler Handler136;

        public static InstructionHandler Handler137;

        public static InstructionHandler Handler138;

        public static InstructionHandler Handler139;

        public static InstructionHandler Handler140;

        public static InstructionHandler Handler141;

        public static InstructionHandler Handler142;

        public static InstructionHandler Handler143;

        public static InstructionHandler Handler144;

        public static InstructionHandler Handler145;

        public static InstructionHandler Handler146;

        public static InstructionHandler Handler147;

        public static InstructionHandler Handler148;

        public static InstructionHandler Handler149;

        public static InstructionHandler Handler150;

        public static InstructionHandler Handler151;

        public static InstructionHandler Handler152;

        public static InstructionHandler Handler153;

        public static InstructionHandler Handler154;

        public static InstructionHandler Handler155;

        public static InstructionHandler Handler156;

        public static InstructionHandler Handler157;

        public static InstructionHandler Handler158;

        public static InstructionHandler Handler159;

        public static InstructionHandler Handler160;

        public static InstructionHandler Handler161;

        public static InstructionHandler Handler162;

        public static InstructionHandler Handler163;

        public static InstructionHandler Handler164;

        public static InstructionHandler Handler165;

        public static InstructionHandler Handler166;

        public static InstructionHandler Handler167;

        public static InstructionHandler Handler168;

        public static InstructionHandler Handler169;

        public static InstructionHandler Handler170;

        public static InstructionHandler Handler171;

        public static InstructionHandler Handler172;

        public static InstructionHandler Handler173;

        public static InstructionHandler Handler174;

        public static InstructionHandler Handler175;

        public static InstructionHandler Handler176;

        public static InstructionHandler Handler177;

        public static InstructionHandler Handler178;

        public static InstructionHandler Handler179;

        public static InstructionHandler Handler180;

        public static InstructionHandler Handler181;

        public static InstructionHandler Handler182;

        public static InstructionHandler Handler183;

        public static InstructionHandler Handler184;

        public static InstructionHandler Handler185;

        public static InstructionHandler Handler186;

        public static InstructionHandler Handler187;

        public static InstructionHandler Handler188;

        public static InstructionHandler Handler189;

        public static InstructionHandler Handler190;

        public static InstructionHandler Handler191;

        public static InstructionHandler Handler192;

        public static InstructionHandler Handler193;

        public static InstructionHandler Handler194;

        public static InstructionHandler Handler195;

        public static InstructionHandler Handler196;

        public static InstructionHandler Handler197;

        public static InstructionHandler Handler198;

        public static InstructionHandler Handler199;

        public static InstructionHandler Handler200;

        public static InstructionHandler Handler201;

        public static InstructionHandler Handler202;

        public static InstructionHandler Handler203;

        /// <summary>
        /// Last slot; with Handler000 as the first, the numbering gives 205 slots in all.
        /// </summary>
        public static InstructionHandler Handler204;
    }

    /// <summary>
    /// Same shape as MethodBase.Invoke(object, object[]): a target, which may be null for static
    /// members, an argument array and a boxed result.
    /// </summary>
    private delegate object Invoker(object target, object[] arguments);

    private partial struct MethodKey : IEquatable<MethodKey>
    {
        /// <summary>
        /// The key's method component; readonly, so a key never changes after construction.
        /// </summary>
        private readonly MethodBase method;

        /// <summary>
        /// Second component, so the same method can yield two distinct keys, one per flag value.
        /// </summary>
        private readonly bool flag;

        /// <summary>
        /// Stores both values unchanged; a null method is not rejected here.
        /// </summary>
        public MethodKey(MethodBase method, bool flag)
        {
            this.method = method;
            this.flag = flag;
        }

        /// <summary>
        /// Combines the two hash codes with XOR. For example, codes 6 and 3 give 5, while equal
        /// codes such as 5 and 5 give 0, so keys whose parts hash alike collide at zero.
        /// </summary>
        public override int GetHashCode()
        {
            return chb().GetHashCode() ^ cou().GetHashCode();
        }

        /// <summary>
        /// Handles boxed comparisons: a boxed MethodKey is unboxed and compared field-wise, and
        /// null or any other type yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MethodKey)
            {
                MethodKey other = (MethodKey)obj;
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// The cast to object makes the first test reference equality, ignoring any overloaded ==
        /// on the returned type; cou() is then compared with its own ==.
        /// </summary>
        public bool Equals(MethodKey other)
        {
            return (object)chb() == (object)other.chb() && cou() == other.cou();
        }
    }

    /// <summary>
    /// Immutable pairing of a byte code with the handler to run for it.
    /// </summary>
    private struct HandlerEntry
    {
        public readonly byte Code;

        public readonly InstructionHandler Handler;

        /// <summary>
        /// The byte is taken from the opcode through ckl() once, at construction, so a later change
        /// to the opcode does not alter the stored code.
        /// </summary>
        public HandlerEntry(ds opcode, InstructionHandler handler)
        {
            Code = opcode.ckl();
            Handler = handler;
        }
    }

    /// <summary>
    /// Pairs a name string with a Type in private fields.
    /// </summary>
    private sealed class NamedType
    {
        private string name;

        private Type type;
    }

    /// <summary>
    /// Orders key/value pairs by the supplied comparison on the values, falling back to the integer
    /// keys on ties.
    /// </summary>
    private sealed class StableComparer<T0> : IComparer<KeyValuePair<int, T0>>
    {
        private readonly Comparison<T0> comparison;

        public StableComparer(Comparison<T0> comparison)
        {
            this.comparison = comparison;
        }

        /// <summary>
        /// The value comparison wins when it is non-zero. On a tie the keys are compared in
        /// reverse, so the higher key sorts first. For example, equal values with keys 1 and 3 give
        /// 3.CompareTo(1) = 1, placing the pair with key 1 after the pair with key 3.
        /// </summary>
        public int Compare(KeyValuePair<int, T0> left, KeyValuePair<int, T0> right)
        {
            int result = comparison(left.Value, right.Value);
            if (result == 0)
            {
                return right.Key.CompareTo(left.Key);
            }
            return result;
        }
    }

    /// <summary>
    /// Holds two resources released together, plus a context and a long offset that Dispose leaves
    /// untouched.
    /// </summary>
    private sealed class DisposableState : IDisposable
    {
        public ag Context;

        public ax Primary;

        public bo Secondary;

        public long Offset;

        /// <summary>
        /// Releases Primary before Secondary; any code that needs the reverse order must change
        /// this method.
        /// </summary>
        public void Dispose()
        {
            IDisposable disposable = Primary;
            if (disposable != null)
            {
                disposable.Dispose();
                disposable =null;
            }
            // Secondary is set to null after disposal, so a repeated Dispose call skips it.
            if (Secondary != null)
            {
                Secondary.Dispose();
                Secondary =null;
            }
        }
    }

    /// <summary>
    /// Has no members, so instances differ only by reference identity.
    /// </summary>
    private sealed class Marker
    {
    }

    /// <summary>
    /// Handler signature: the host x instance and a dn value, with no return value.
    /// </summary>
    private delegate void InstructionHandler(x host, dn state);

    /// <summary>
    /// Wraps one bool in a struct, so assigning it copies the flag instead of sharing it.
    /// </summary>
    private struct FlagState
    {
        public bool Value;
    }
}
