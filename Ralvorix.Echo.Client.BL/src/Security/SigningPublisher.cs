namespace Ralvorix.Echo.Client.BL.Security
{
    /// <summary>
    /// The publisher this client will install software from.
    /// </summary>
    /// <remarks>
    /// Hardcoded deliberately. A value read from config or the registry can be rewritten by the same
    /// attacker who would swap the installer, making the check decorative.
    /// Matching is on jurisdiction + registration number, not on the whole Subject string, because the
    /// Subject may gain further attributes between renewals.
    /// </remarks>
    public static class SigningPublisher
    {
        /// <summary>Registration country of the signing entity, from Subject attribute OID 1.3.6.1.4.1.311.60.2.1.3.</summary>
        public const string Jurisdiction = "BE";

        /// <summary>Company registration number of the signing entity, from Subject attribute 2.5.4.5 (serialNumber).</summary>
        public const string RegistrationNumber = "0538668417";

        /// <summary>
        /// Same "jurisdiction / number" form as the start of SignerIdentity.Describe, so the two
        /// line up in logs.
        /// </summary>
        public static string Describe()
        {
            return Jurisdiction + " / " + RegistrationNumber;
        }
    }
}
