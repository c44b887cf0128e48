/*
 * Describes one feature entry with display text, an icon, links, a version and an optional gating
 * permission.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain
{
    public class NewFeature
    {

        /// <summary>
        /// DatabaseGeneratedOption.None stops Entity Framework from generating Id, so every row's
        /// Id must be set before saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Icon { get; set; }
        public string Link { get; set; }

        public string Version { get; set; }

        public bool IsGated { get; set; }

        public int? PermissionId { get; set; }

        public string MenuLink { get; set; }
    }
}
