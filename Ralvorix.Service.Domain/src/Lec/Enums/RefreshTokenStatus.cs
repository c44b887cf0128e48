/*
 * Stages of a token refresh, from the initial token to success or failure.
 */
namespace Ralvorix.Service.Domain.Lec.Enums
{
    public enum RefreshTokenStatus
    {
        InitialToken = 0,
        Refreshing = 1,
        RefreshSuccessful = 2,
        RefreshFailed = 3
    }
}
