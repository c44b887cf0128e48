using Newtonsoft.Json;

namespace Ralvorix.Service.Utilities.Authentication
{
    public interface IAuthenticationManager
    {
        /// <summary>
        /// Returns a token for machine-to-machine access, obtained with client credentials for the
        /// given audience.
        /// </summary>
        AuthResponse GetM2mToken(string auth0EndPoint, string clientId, string clientSecret, string audience);
    }
}
