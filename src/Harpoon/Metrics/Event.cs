namespace Harpoon.Metrics {
    using System.Collections.Generic;

    /// <summary>
    /// The game's metrics events, each logged through Service.
    /// </summary>
    public static class Event {
        public enum InGameCurrency {
            Soft
        }

        public static void PurchaseItem(string item, int cost, InGameCurrency currency) {
            Service.LogEvent("PurchaseItem", new Dictionary<string, string> {
                { "item", item },
                { "cost", cost.ToString() },
                { "currency", currency.ToString() }
            });
        }
    }
}
