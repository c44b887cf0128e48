/*
 * Lets any implementing type carry a readable and settable cloud id string.
 */
namespace Ralvorix.Service.Domain
{
    public interface ICloud
    {
        string CloudId { get; set; }
    }
}
