/*
 * Base entity whose Id is a new random Guid on construction.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class EntityBase
    {
        public Guid Id { get; set; }

        public EntityBase()
        {
            Id = Guid.NewGuid();
        }
    }
}
