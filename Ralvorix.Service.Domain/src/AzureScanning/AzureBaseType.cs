/*
 * Base for scanned Azure resources, holding the database Id, the Azure identifier, name, region,
 * provisioning state and tags. Tags are kept twice: as a dictionary for code, and as a JSON string
 * in TagsInternal, which is the stored form because Tags is NotMapped. Each setter rewrites the
 * other. The constructor goes through the Tags setter, so a new instance starts with TagsInternal
 * set to "{}".
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Ralvorix.Service.Logging;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public abstract class AzureBaseType : IEntity
    {
        /// <summary>
        /// Subclasses pass this to MappingHelpers when turning list properties into a stored string
        /// and back.
        /// </summary>
        public const string ListSeparator = ",";

        protected AzureBaseType()
        {
            Tags = new Dictionary<string, string>();
        }

        /// <summary>
        ///     The ID in our DB.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        ///     The ID in azure.
        /// </summary>
        public string AzureId { get; set; }

        /// <summary>
        ///     The name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     The region.
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        ///     The tags.
        /// </summary>
        private IDictionary<string, string> _tags;
        [NotMapped]
        public IDictionary<string, string> Tags
        {
            get { return _tags; }
            set
            {
                _tags = value;
                // The JSON is a snapshot: later edits to the returned dictionary don't refresh it
                // until Tags is assigned again.
                _tagsInternal = _tags == null ? string.Empty : JsonConvert.SerializeObject(_tags);
            }
        }

        private string _tagsInternal;
        public string TagsInternal
        {
            get { return _tagsInternal; }
            set
            {
                _tagsInternal = value;
                try
                {
                    _tags = string.IsNullOrWhiteSpace(_tagsInternal)
                        ? new Dictionary<string, string>(0)
                        : JsonConvert.DeserializeObject<Dictionary<string, string>>(_tagsInternal);
                }
                catch (JsonException e)
                {
                    // Malformed JSON is logged with the resource name and replaced by an empty
                    // dictionary instead of throwing.
                    Logger.Error("Tag data skipped in azure mapping for '" + Name + "'", e);
                    _tags = new Dictionary<string, string>(0);
                }

                // A stored JSON null deserializes to null, so this keeps Tags non-null after any
                // TagsInternal assignment.
                if (_tags == null)
                {
                    _tags = new Dictionary<string, string>(0);
                }
            }
        }

        /// <summary>
        ///     The state.
        /// </summary>
        public string ProvisioningState { get; set; }

        /// <inheritdoc/>
        public override string ToString()
        {
            return Name;
        }
    }
}
