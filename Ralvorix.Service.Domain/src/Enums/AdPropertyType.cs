/*
 * Directory property kinds, each with a fixed number from 1 to 24 and its attribute name text in a
 * Description attribute. The numbers are explicit, so members can be reordered without changing
 * stored values, and zero names no member.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Enums
{
    public enum AdPropertyType
    {
        [Description("url")]
        Url = 1,

        [Description("otherTelephone")]
        OtherTelephone = 2,

        [Description("otherHomePhone")]
        OtherHomePhone = 3,

        [Description("otherPager")]
        OtherPager = 4,

        [Description("otherMobile")]
        OtherMobile = 5,

        /// <summary>
        /// The member name OtherFax differs from its description text, so a lookup by description
        /// must use that string and not the name.
        /// </summary>
        [Description("OtherFacsimileTelephoneNumber")]
        OtherFax = 6,

        [Description("otherIpPhone")]
        OtherIpPhone = 7,

        [Description("postalAddress")]
        PostalAddress = 8,

        /// <summary>
        /// The fifteen ExtensionAttribute members carry their number in the description, offset by
        /// 8 from the value: ExtensionAttribute1 is 9 and ExtensionAttribute15 is 23.
        /// </summary>
        [Description("extensionAttribute1")]
        ExtensionAttribute1 = 9,

        [Description("extensionAttribute2")]
        ExtensionAttribute2 = 10,

        [Description("extensionAttribute3")]
        ExtensionAttribute3 = 11,

        [Description("extensionAttribute4")]
        ExtensionAttribute4 = 12,

        [Description("extensionAttribute5")]
        ExtensionAttribute5 = 13,

        [Description("extensionAttribute6")]
        ExtensionAttribute6 = 14,

        [Description("extensionAttribute7")]
        ExtensionAttribute7 = 15,

        [Description("extensionAttribute8")]
        ExtensionAttribute8 = 16,

        [Description("extensionAttribute9")]
        ExtensionAttribute9 = 17,

        [Description("extensionAttribute10")]
        ExtensionAttribute10 = 18,

        [Description("extensionAttribute11")]
        ExtensionAttribute11 = 19,

        [Description("extensionAttribute12")]
        ExtensionAttribute12 = 20,

        [Description("extensionAttribute13")]
        ExtensionAttribute13 = 21,

        [Description("extensionAttribute14")]
        ExtensionAttribute14 = 22,

        [Description("extensionAttribute15")]
        ExtensionAttribute15 = 23,

        [Description("BitlockerRecoveryKey")]
        BitlockerRecoveryKey = 24
    }
}
