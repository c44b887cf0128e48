using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Ralvorix.Service.Utilities.Credentials
{
    /// <summary>
    /// Key ring class to support multiple credentials while scanning
    /// </summary>
    [CLSCompliant(false)]
    public class KeyRing
    {
        /// <summary>
        /// A sentinel outside the enum. Types that map to it are never stored.
        /// </summary>
        private const CredentialFamily NoFamily = (CredentialFamily)(-1);

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        private readonly Dictionary<CredentialFamily, List<ICredential>> credList;
        /// <summary>
        /// Every family gets an empty list up front, so credList[family] never misses for a defined
        /// family.
        /// </summary>
        public KeyRing()
        {
            credList = new Dictionary<CredentialFamily, List<ICredential>>();
            foreach (CredentialFamily cf in Enum.GetValues(typeof(CredentialFamily)))
            {
                credList[cf] = new List<ICredential>();
            }
        }

        /// <summary>
        /// Copies the other ring's credentials. The lists are new, but the credential objects
        /// themselves are shared.
        /// </summary>
        public KeyRing(KeyRing other) : this()
        {
            AddAll(other);
        }

        private static CredentialFamily GetCredentialFamilyFromType(CredentialType type)
        {
            switch (type)
            {
                case CredentialType.Windows:
                    return CredentialFamily.Windows;

                // SSH certificate and Citrix credentials are grouped with SSH.
                case CredentialType.SSH:
                case CredentialType.SshCertificate:
                case CredentialType.Citrix:
                    return CredentialFamily.SSH;

                case CredentialType.Vmware:
                    return CredentialFamily.Vmware;

                case CredentialType.Snmp:
                case CredentialType.SnmpV3:
                    return CredentialFamily.Snmp;

                // VCenter and Vmware share one family.
                case CredentialType.VCenter:
                    return CredentialFamily.Vmware;
                default:
                    return NoFamily;
            }
        }

        /// <summary>
        /// Adds a single credential to the keyring
        /// </summary>
        /// <param name="cred">The credential to add.</param>
        public void Add(ICredential cred)
        {
            lock (credList)
            {
                CredentialFamily family = GetCredentialFamilyFromType(cred.Type);
                if (family < 0)
                {
                    return;
                }

                // Duplicates are skipped. Contains uses the credential's own Equals.
                if (!credList[family].Contains(cred))
                {
                    credList[family].Add(cred);
                }
            }
        }

        /// <summary>
        /// Adds multiple credentals to the keyring
        /// </summary>
        /// <param name="list">The credentials to add.</param>
        public void Add(IEnumerable<ICredential> list)
        {
            if (list == null)
            {
                return;
            }

            lock (credList)
            {
                foreach (ICredential cred in list)
                {
                    CredentialFamily family = GetCredentialFamilyFromType(cred.Type);
                    if (family < 0)
                    {
                        // An unmapped credential is skipped, and the rest of the list is still added.
                        continue;
                    }
                    if (!credList[family].Contains(cred))
                    {
                        credList[family].Add(cred);
                    }
                }
            }
        }

        /// <summary>
        /// gets a specific credential family from the keyring
        /// </summary>
        /// <param name="family">The credential family.</param>
        /// <returns>A copy of the credentials of that family.</returns>
        public List<ICredential> Get(CredentialFamily family)
        {
            lock (credList)
            {
                return new List<ICredential>(credList[family]);
            }
        }

        /// <summary>
        /// gets a specific crewential type from te keyring
        /// </summary>
        /// <param name="type">The credential type.</param>
        /// <returns>A copy of the credentials of that type.</returns>
        public List<ICredential> Get(CredentialType type)
        {
            // Filters the family list down to the exact type, keeping its order.
            lock (credList)
            {
                //this returns a new list, so the underlying collection cannot be influenced
                //by any changes
                return new List<ICredential>(credList[GetCredentialFamilyFromType(type)].Where(cred =>
                    cred.Type == type));
            }
        }

        /// <summary>
        /// Clears all credentials in the keyring
        /// </summary>
        public void ClearAll()
        {
            lock (credList)
            {
                foreach (List<ICredential> cred in credList.Values)
                {
                    cred.Clear();
                }
            }
        }

        /// <summary>
        /// Adds all credentials in the keyring
        /// </summary>
        /// <param name="other">The keyring to copy the credentials from.</param>
        public void AddAll(KeyRing other)
        {
            if (other == null)
            {
                return;
            }
            lock (credList)
            {
                // The loop goes over types, but copies are per family. A family is visited once
                // for each type that maps to it, and the Contains check stops repeats.
                foreach (CredentialType ct in Enum.GetValues(typeof(CredentialType)))
                {
                    CredentialFamily family = GetCredentialFamilyFromType(ct);
                    if (family < 0)
                    {
                        continue;
                    }

                    // other.Get takes the other ring's lock while ours is held. Two rings copying
                    // into each other at the same time could deadlock.
                    foreach (ICredential cred in other.Get(family))
                    {
                        if (!credList[family].Contains(cred))
                        {
                            credList[family].Add(cred);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Check if credentials exist already.
        /// </summary>
        /// <param name="cred">The credential to look for.</param>
        /// <returns>True if the keyring holds the credential.</returns>
        public bool Contains(ICredential cred)
        {
            // The lookup needs no lock, because the family mapping is static.
            CredentialFamily credFamily = GetCredentialFamilyFromType(cred.Type);
            if (credFamily < 0)
            {
                return false;
            }

            lock (credList)
            {
                return credList[credFamily].Contains(cred);
            }
        }

        /// <summary>
        /// Walks over a copy, so disposed credentials stay in the ring.
        /// </summary>
        public void DisposeLapsCredentials()
        {
            foreach (var credentials in Get(CredentialFamily.Windows))
            {
                if (credentials.IsCreatedViaLaps)
                {
                    credentials.Dispose();
                }
            }
        }

        /// <summary>
        /// String representation of the current keyring
        /// </summary>
        /// <returns>A summary of the credential counts per family.</returns>
        public override string ToString()
        {
            lock (credList)
            {
                string returnValue = string.Empty;
                foreach (CredentialFamily cf in Enum.GetValues(typeof(CredentialFamily)))
                {
                    if (credList[cf] != null && credList[cf].Count > 0)
                    {
                        returnValue += credList[cf].Count + " credentials for " + cf + ", ";
                    }
                }

                // Removes the trailing ", ". Example: "2 credentials for SSH".
                returnValue = returnValue.Trim(' ', ',');

                return returnValue == string.Empty ? "empty" : returnValue;
            }
        }

        /// <summary>
        /// Checks if the keyring holds any credentials.
        /// </summary>
        /// <returns>True if at least one credential is present.</returns>
        public bool HasCredentials()
        {
            lock (credList)
            {
                return credList.Values.Any(list => list.Count > 0);
            }
        }

        /// <summary>
        /// Moves the credential with this id to the front and shifts the earlier ones back by one.
        /// The order of the rest is kept. An unknown id does nothing.
        /// </summary>
        public void GivePriority(CredentialFamily family, int credentialId)
        {
            lock (credList)
            {
                var credentials = credList[family];

                int index = 0;
                for (; index < credentials.Count; index++)
                {
                    if (credentials[index].Id == credentialId)
                        break;
                }

                if (index >= credentials.Count)
                    return;

                ICredential first = credentials[index];

                int i;
                for (i = index; i > 0; i--)
                    credentials[i] = credentials[i - 1];

                credentials[0] = first;
            }
        }
    }
}
