/*
 * Returns cloud notifications with a success flag and error message; the Notifications list is not
 * initialized, so it can be null.
 */
using Ralvorix.Service.Domain.Notifications;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Privacy
{
    public class GetNotificationsResponse
    {
       public GetNotificationsResponse()
       {
       }

        public List<CloudNotification> Notifications { get; set; }
        public bool ResultOk { get; set; }
        public string ErrorMessage { get; set; }
    }
}
