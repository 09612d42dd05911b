// Stand-in for the platform store (in-app billing) behind a diamond purchase: it answers UNPAID, so nothing is ever bought.
using System;
using SydaBex.Line.Response;
using UnityEngine;

namespace Store
{
    public enum PurchaseResult { UNPAID, PAID }

    public static class StoreClient
    {
        /// <summary>The store's entry for a product id (the game keeps it, reading none of it).</summary>
        public static ProductInfo GetProduct(string productId) => new ProductInfo();

        /// <summary>Asks the store to buy a product for a reserved order; the answer comes at the next frame.</summary>
        public static IObservable<PurchaseResult> Purchase(string productId, string orderId)
        {
            var result = new System.Reactive.Subjects.AsyncSubject<PurchaseResult>();
            var answer = PurchaseResult.UNPAID;
            EngineLoop.BeginPending();
            EngineLoop.PostCompleted(() =>
            {
                Debug.Log($"Store: purchase {productId} (order {orderId}) -> {answer}");
                result.OnNext(answer);
                result.OnCompleted();
            });
            return result;
        }
    }
}
