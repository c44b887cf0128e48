/*
 * Gives each AdPropertyType a maximum size: underlying values 9 through 23 get 1024, then Url and
 * PostalAddress get 500, and everything else gets 50.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public static class AdPropertyTypeMethods
    {
        public static int GetMaxSize(this AdPropertyType value)
        {
            var val = (int)value;
            // The range test runs first, so it takes precedence over the Url and PostalAddress
            // check.
            if(val > 8 && val < 24)
            {
                return 1024;
            }
            if(value == AdPropertyType.Url || value == AdPropertyType.PostalAddress)
            {
                return 500;
            }
            return 50;
        }
    }
}
