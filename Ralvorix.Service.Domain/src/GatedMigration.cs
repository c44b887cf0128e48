/*
 * Pairs an integer Id with the name of a feature toggle.
 */
namespace Ralvorix.Service.Domain
{
    public class GatedMigration
    {
        public int Id { get; set; }
        public string FeatureToggle { get; set; }
    }
}
