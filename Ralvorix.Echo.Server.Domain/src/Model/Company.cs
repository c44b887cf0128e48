/*
 * Company entity with enable and license flags, its asset groups, an agent key, and current and
 * previous secret ciphertexts with their key ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class Company : EntityBase
    {
        public bool Enabled { get; set; }

        /// <summary>
        /// Members marked IgnoreDataMember are left out of data-contract serialization; here that
        /// is the license flag, the agent key and all four secret fields.
        /// </summary>
        [IgnoreDataMember] public bool IsLicenseValid { get; set; }

        public List<AssetGroup> AssetGroups { get; set; }

        [IgnoreDataMember] public Guid AgentKey { get; set; }

        [IgnoreDataMember] public string CurrentSecretCiphertext { get; set; }

        [IgnoreDataMember] public string CurrentSecretKeyId { get; set; }

        [IgnoreDataMember] public string PreviousSecretCiphertext { get; set; }

        [IgnoreDataMember] public string PreviousSecretKeyId { get; set; }

        /// <summary>
        /// Length limit of 100 characters for the secret key ids.
        /// </summary>
        public const int MaxSecretKeyIdLength = 100;

        public Company()
        {
            AssetGroups = new List<AssetGroup>();
        }
    }
}
