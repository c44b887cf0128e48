/*
 * Asks for cloud notifications for one installation, identified by its Installstate GUID.
 */
using System;

namespace Ralvorix.Service.Domain.Privacy
{
    public class GetNotificationsRequest
    {
        public GetNotificationsRequest()
        {
        }

        public Guid Installstate { get; set; }
    }
}
