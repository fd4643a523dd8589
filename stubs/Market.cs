// Stand-in for the app store's billing: nothing is sold. It answers unpaid; only a test's own
// call to Pay makes it answer OK with that subscription.
using System;
using UnityEngine;

namespace Acme.Market
{
    public enum Response { OK, Failed }

    public class Subscription
    {
        public Subscription(string productId, DateTime expiryUtc)
        {
            ProductId = productId;
            ExpiryUtc = expiryUtc;
        }

        public string ProductId { get; }
        public DateTime ExpiryUtc { get; }
    }

    public class Store
    {
        private Subscription _paid;

        public void Pay(Subscription subscription) => _paid = subscription;

        public void Subscribe(string productId, Action<Subscription, Response> onDone)
        {
            Debug.Log("Store: subscribe " + productId);
            if (_paid != null && _paid.ProductId == productId)
                onDone(_paid, Response.OK);
            else
                onDone(null, Response.Failed);
        }
    }
}
