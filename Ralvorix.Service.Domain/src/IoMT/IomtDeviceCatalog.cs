/*
 * Three catalog records describe brands, models and operating systems. Each is keyed by a long Id
 * and has a nullable LastUpdateTime and a non-nullable LastOnlineUpdateTimeUtc. A model names its
 * brand and type through BrandId and TypeId, and can point to a family through FamilyId. An OS can
 * name a maker through MakeId and a parent OS through ParentId. None of them holds navigation
 * properties, so these links exist only as id values.
 */
namespace Ralvorix.Service.Domain.IoMT;

public class IomtDeviceCatalogBrand
{
    public long Id { get; set; }

    public string Name { get; set; }

    public string CountryCode { get; set; }

    public string Classes { get; set; }

    public System.DateTime? LastUpdateTime { get; set; }

    public string LogoImageUrl { get; set; }

    public string BannerImageUrl { get; set; }

    public string WikipediaId { get; set; }

    public string WikipediaLangCode { get; set; }

    public string WebsiteUrl { get; set; }

    public string SupportUrl { get; set; }

    public string SupportPhone { get; set; }

    public string FacebookAccount { get; set; }

    public string TwitterAccount { get; set; }

    public string InstagramAccount { get; set; }

    public string PinterestAccount { get; set; }

    public string YoutubeAccount { get; set; }

    public string LinkedInAccount { get; set; }

    public string WarrantyUrl { get; set; }

    public string WarrantyDirectUrl { get; set; }

    public string CommunityUrl { get; set; }

    /// <summary>
    /// As a nullable byte this is either null or a value from 0 to 255.
    /// </summary>
    public byte? MatchScore { get; set; }

    /// <summary>
    /// Unlike LastUpdateTime this is not nullable, so a record that was never stamped reads as
    /// DateTime.MinValue.
    /// </summary>
    public System.DateTime LastOnlineUpdateTimeUtc { get; set; }
}

public class IomtDeviceCatalogModel
{
    public long Id { get; set; }

    public string Name { get; set; }

    public System.DateTime? LastUpdateTime { get; set; }

    /// <summary>
    /// TypeId and BrandId are required here, while IomtDevice keeps its own TypeId and BrandId
    /// nullable.
    /// </summary>
    public long TypeId { get; set; }

    public long BrandId { get; set; }

    public string ModelCodes { get; set; }

    /// <summary>
    /// IsFamily is a plain flag kept separately from the nullable FamilyId below.
    /// </summary>
    public bool IsFamily { get; set; }

    public long? FamilyId { get; set; }

    public System.DateTime? ReleaseDate { get; set; }

    public System.DateTime? EndOfSupportDate { get; set; }

    public System.DateTime? EndOfLifeDate { get; set; }

    public string ManualUrl { get; set; }

    public string FaqUrl { get; set; }

    public byte? Popularity { get; set; }

    public string PriceClass { get; set; }

    public string ProductClass { get; set; }

    public byte? MatchScore { get; set; }

    /// <summary>
    /// The smart-home flags are bool?, so each has three states: true, false, or null when not set.
    /// </summary>
    public bool? SmartHomeAppleHomeKit { get; set; }

    public string SmartHomeIftttHandle { get; set; }

    public string SmartHomeHomeAssistantHandle { get; set; }

    public string SmartHomeOpenHabHandle { get; set; }

    public bool? SmartHomeAmazonAlexa { get; set; }

    /// <summary>
    /// The language codes are held as one string, and nothing here checks their format.
    /// </summary>
    public string SmartHomeAmazonAlexaLanguageCodes { get; set; }

    public bool? SmartHomeGoogleAssistant { get; set; }

    public string SmartHomeGoogleAssistantLanguageCodes { get; set; }

    public System.DateTime LastOnlineUpdateTimeUtc { get; set; }
}

public class IomtDeviceCatalogOs
{
    public long Id { get; set; }

    public string Name { get; set; }

    public string Version { get; set; }

    public string Build { get; set; }

    public string FullName { get; set; }

    public System.DateTime? LastUpdateTime { get; set; }

    public long? MakeId { get; set; }

    /// <summary>
    /// ParentId has the same long type as Id, which lets one OS row refer to another.
    /// </summary>
    public long? ParentId { get; set; }

    public System.DateTime? ReleaseDate { get; set; }

    public System.DateTime? EndOfSupportDate { get; set; }

    public System.DateTime? EndOfLifeDate { get; set; }

    public string LogoImageUrl { get; set; }

    public string BannerImageUrl { get; set; }

    public string WikipediaId { get; set; }

    public string WikipediaLangCode { get; set; }

    public string WebsiteUrl { get; set; }

    public string SupportUrl { get; set; }

    public string SupportPhone { get; set; }

    public string FacebookAccount { get; set; }

    public string TwitterAccount { get; set; }

    public byte? MatchScore { get; set; }

    public System.DateTime LastOnlineUpdateTimeUtc { get; set; }
}
