/*
 * Keeps the premium subscription in a static field shared by every instance, so IsPremium needs no
 * instance. Each new manager clears it. Only an OK answer from the store to SubscribePremium sets
 * it, and the caller's callback gets the store's answer either way.
 */
using System;
using Acme.Market;

namespace Survival.Models
{
    public class SubscriptionManager
    {
        public enum SubscriptionPeriod
        {
            WEEK
        }

        private static Subscription _premium;

        private readonly Store _store;

        /// <summary>
        /// Premium comes only from the store's answer, so a new manager starts without it.
        /// </summary>
        public SubscriptionManager(Store store)
        {
            _store = store;
            _premium = null;
        }

        public static bool IsPremium => _premium != null && _premium.ExpiryUtc > DateTime.UtcNow;

        public DateTime GetPremiumExpired()
        {
            return _premium.ExpiryUtc;
        }

        public void SubscribePremium(SubscriptionPeriod period, Action<Subscription, Response> onDone)
        {
            // The product id is built from the period: WEEK asks for premium.week.
            _store.Subscribe("premium." + period.ToString().ToLower(), (subscription, response) =>
            {
                if (response == Response.OK)
                    _premium = subscription;

                onDone(subscription, response);
            });
        }
    }
}
