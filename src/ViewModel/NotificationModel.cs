/*
 * Request wraps a list of Notification items; NotificationModel has no members.
 */
using System.Collections.Generic;

namespace IxriDor.ViewModel
{
    public class NotificationModel
    {

    }
    public class Request
    {
        public List<Notification> notifications { get; set; }
    }
}
