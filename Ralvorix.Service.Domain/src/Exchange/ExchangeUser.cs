namespace Ralvorix.Service.Domain.Exchange
{
    /// <summary>
    /// A user listed on an ExchangeLicense. No code reads or writes its members, so it holds none.
    /// </summary>
    public class ExchangeUser
    {
    }
}
