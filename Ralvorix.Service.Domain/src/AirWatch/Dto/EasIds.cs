/*
 * Declares a class with no members, so its instances carry no data.
 */
namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class EasIds
    {

    }
}
