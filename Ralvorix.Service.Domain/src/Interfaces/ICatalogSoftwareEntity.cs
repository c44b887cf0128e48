namespace Ralvorix.Service.Domain.Interfaces
{
    /// <summary>
    /// Several entities are used in the normalization process of software. This interface should be used in this kind of entities.
    /// </summary>
    public interface ICatalogSoftwareEntity
    {
        /// <summary>
        /// Identity of a software entity used in normalization, plus its raw and normalized hashes.
        /// </summary>
        long Id { get; set; }
        string RawHash { get; }
        string NreHash { get; }
    }
}
