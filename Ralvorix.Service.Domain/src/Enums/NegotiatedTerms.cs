/*
 * Terms kinds, with DefaultToU 0 as the default and General 1.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum NegotiatedTerms
    {
        DefaultToU = 0,
        General = 1
    }
}
