/*
 * Defines an advanced metrics query by title, description, prerequisite SQL, main SQL, data and
 * last update date.
 */
using System;
using Ralvorix.Service.Domain.Enums;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.Privacy
{
    public class AmqDefinition
    {
        public AmqDefinition()
        {
        }

        /// <summary>
        /// Json.NET reads and writes this property under the lowercase name id.
        /// </summary>
        [JsonProperty("id")]
        public Guid Id { get; set; }
        public string Description { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public string Title { get; set; }
        public string PrerequisiteSql { get; set; }
        public string Sql { get; set; }
        /// <summary>
        /// NotMapped keeps CrudAction out of the database mapping; it is not attributed to be
        /// ignored by JSON.
        /// </summary>
        [NotMapped]
        public string CrudAction { get; set; }
        public string Data { get; set; }
    }
}
