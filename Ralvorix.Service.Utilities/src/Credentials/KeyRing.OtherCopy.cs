/*
 * Holds credentials grouped by family, with one list for each CredentialFamily value created up
 * front. Each credential's type is mapped to a family. Types without a family are ignored when
 * added and are reported as not contained. Every access to the lists takes a lock on the
 * dictionary, and both Get methods return copies, so callers can enumerate a result while other
 * threads add. A family list keeps insertion order, and GivePriority can move one credential to
 * the front.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Ralvorix.Service.Utilities.Credentials
{
    [CLSCompliant(false)]
    public class KeyRing
    {
        /// <summary>
        /// Sentinel returned by GetFamily for types with no family. Callers check for it before
        /// touching the lists.
        /// </summary>
        private const CredentialFamily NoFamily = (CredentialFamily)(-1);

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        private readonly Dictionary<CredentialFamily, List<ICredential>> _creds;

        public KeyRing()
        {
            _creds = new Dictionary<CredentialFamily, List<ICredential>>();
            // Every family gets an empty list here, so later code indexes _creds[family] without
            // checking that the key exists.
            foreach (CredentialFamily family in Enum.GetValues(typeof(CredentialFamily)))
            {
                _creds[family] = new List<ICredential>();
            }
        }

        /// <summary>
        /// The new ring has its own lists but holds the same credential objects as the other ring.
        /// </summary>
        public KeyRing(KeyRing other)
            : this()
        {
            AddAll(other);
        }

        /// <summary>
        /// Several types share a family: SSH, SshCertificate and Citrix go under SSH, and Vmware
        /// and VCenter both go under Vmware.
        /// </summary>
        private static CredentialFamily GetFamily(CredentialType type)
        {
            switch (type)
            {
                case CredentialType.Windows:
                    return CredentialFamily.Windows;
                case CredentialType.SSH:
                case CredentialType.SshCertificate:
                case CredentialType.Citrix:
                    return CredentialFamily.SSH;
                case CredentialType.Vmware:
                    return CredentialFamily.Vmware;
                case CredentialType.Snmp:
                case CredentialType.SnmpV3:
                    return CredentialFamily.Snmp;
                case CredentialType.VCenter:
                    return CredentialFamily.Vmware;
                default:
                    return NoFamily;
            }
        }

        public void Add(ICredential cred)
        {
            lock (_creds)
            {
                var family = GetFamily(cred.Type);
                if (family == NoFamily)
                {
                    return;
                }

                // Duplicates are detected through the credential's equality, so a credential equal
                // to one already in the list is not added again.
                if (!_creds[family].Contains(cred))
                {
                    _creds[family].Add(cred);
                }
            }
        }

        /// <summary>
        /// Takes the lock once for the whole sequence. A null list is ignored.
        /// </summary>
        public void Add(IEnumerable<ICredential> list)
        {
            if (list == null)
            {
                return;
            }

            lock (_creds)
            {
                foreach (var cred in list)
                {
                    var family = GetFamily(cred.Type);
                    if (family == NoFamily)
                    {
                        continue;
                    }

                    if (!_creds[family].Contains(cred))
                    {
                        _creds[family].Add(cred);
                    }
                }
            }
        }

        public List<ICredential> Get(CredentialFamily family)
        {
            lock (_creds)
            {
                return new List<ICredential>(_creds[family]);
            }
        }

        /// <summary>
        /// Filters the family list to the exact type, so asking for SshCertificate does not return
        /// plain SSH entries from the same list.
        /// </summary>
        public List<ICredential> Get(CredentialType type)
        {
            var family = GetFamily(type);
            lock (_creds)
            {
                return new List<ICredential>(_creds[family].Where(x => x.Type == type));
            }
        }

        public void ClearAll()
        {
            lock (_creds)
            {
                foreach (var list in _creds.Values)
                {
                    list.Clear();
                }
            }
        }

        public void AddAll(KeyRing other)
        {
            if (other == null)
            {
                return;
            }

            lock (_creds)
            {
                // Because several types share a family, a family's list in the other ring is read
                // once for each of those types. The Contains check keeps each credential in this
                // ring only once.
                foreach (CredentialType type in Enum.GetValues(typeof(CredentialType)))
                {
                    var family = GetFamily(type);
                    if (family != NoFamily)
                    {
                        foreach (var cred in other.Get(family))
                        {
                            if (!_creds[family].Contains(cred))
                            {
                                _creds[family].Add(cred);
                            }
                        }
                    }
                }
            }
        }

        public bool Contains(ICredential cred)
        {
            var family = GetFamily(cred.Type);
            if (family == NoFamily)
            {
                return false;
            }

            lock (_creds)
            {
                return _creds[family].Contains(cred);
            }
        }

        public override string ToString()
        {
            lock (_creds)
            {
                var sb = new StringBuilder();
                foreach (CredentialFamily family in Enum.GetValues(typeof(CredentialFamily)))
                {
                    if (_creds[family] != null && _creds[family].Count > 0)
                    {
                        sb.Append($"{_creds[family].Count} {family},");
                    }
                }
                // The result has a count and family name for each non-empty family, such as "2
                // Windows,1 SSH" once the trailing comma is trimmed, or "None" when every list is
                // empty.
                return (sb.ToString().Trim(' ', ',') != string.Empty) ? sb.ToString().Trim(' ', ',') : "None";
            }
        }

        public bool HasCredentials()
        {
            lock (_creds)
            {
                return _creds.Values.Any(list => list.Count > 0);
            }
        }

        /// <summary>
        /// Works on a copy from Get. The disposed credentials stay in the ring's Windows list.
        /// </summary>
        public void DisposeLapsCredentials()
        {
            foreach (var cred in Get(CredentialFamily.Windows).Where(x => x.IsCreatedViaLaps))
            {
                cred.Dispose();
            }
        }

        /// <summary>
        /// Moves the first credential with a matching Id to the front of that family's list, and
        /// shifts the credentials before it back by one. For example, [A, B, C] with C's Id becomes
        /// [C, A, B]. If no Id matches, the list is unchanged.
        /// </summary>
        public void GivePriority(CredentialFamily family, int credentialId)
        {
            lock (_creds)
            {
                var credentials = _creds[family];
                var i = 0;
                for (; i < credentials.Count; i++)
                {
                    var checker = credentials[i];
                    if (checker.Id == credentialId)
                    {
                        break;
                    }
                }

                if (i >= credentials.Count)
                {
                    return;
                }

                //Switch position
                int j;
                var tempCredential = credentials[i];
                for (j = i; j > 0; j--)
                {
                    credentials[j] = credentials[j-1];
                }

                credentials[0] = tempCredential;
            }
        }
    }
}
