/*
 * Carries a purchase outcome flag and a product id through the iap_event notifications.
 */
using System;
namespace ZendaRa
{
    public class IapEventArgs : EventArgs
    {
        public IapEventArgs(bool success, string id)
        {
            this.Success = success;
            iapProductId = id;
        }

        public virtual bool Success { get; set; }

        public virtual String iapProductId { get; set; }
    }
}
