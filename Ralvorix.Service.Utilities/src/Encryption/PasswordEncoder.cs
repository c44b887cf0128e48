namespace Ralvorix.Service.Utilities.Encryption;

/// <summary>
/// Helper class to encode/decode a password using a versioned encryption scheme.
/// </summary>
public abstract class PasswordEncoder
{
    internal abstract (string, int?) Rotate( string encoded, int? keyHash, PasswordEncoder decoder );

    internal abstract string EncodePassword( string password );

    internal abstract string EncodePassword( string password, out int? keyHash );

    internal abstract bool CanDecodeWithKeyHash( int? keyHash );

    internal abstract string DecodePassword( string encoded, int? keyHash );
}
