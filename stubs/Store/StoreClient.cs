// Stand-in for the platform store (in-app billing) behind a diamond purchase: it answers UNPAID, so nothing is ever bought.
using System;
using SydaBex.Line.Response;
using UnityEngine;

namespace Store
{
    public enum PurchaseResult { UNPAID, PAID }

    public static class StoreClient
    {
        /// <summary>The store's answer to every purchase. Only a test's own code may change it.</summary>
        public static PurchaseResult Answer = PurchaseResult.UNPAID;

        /// <summary>The store's entry for a product id.</summary>
        public static ProductInfo GetProduct(string productId) => new ProductInfo { productId = productId };

        /// <summary>Asks the store to buy a product for a reserved order; the answer comes at the next frame.</summary>
        public static IObservable<PurchaseResult> Purchase(string productId, string orderId)
        {
            var result = new System.Reactive.Subjects.AsyncSubject<PurchaseResult>();
            var answer = Answer;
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
