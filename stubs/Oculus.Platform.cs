// Stand-in for the Oculus Platform SDK. The entitlement check is a licence check, so it always
// answers with an error. The store answers unpaid (an error) unless a test's own call to
// IAP.PayNextCheckout has set the next checkout to pay. Answers arrive on the next frame, as the
// SDK delivers them from its message queue.
using UnityEngine;

namespace Oculus.Platform.Models
{
	public class Purchase
	{
		public string Sku;
	}
}

namespace Oculus.Platform
{
	public class Message
	{
		public delegate void Callback(Message message);

		public bool IsError { get; internal set; }
	}

	public class Message<T> : Message
	{
		public new delegate void Callback(Message<T> message);

		internal T data;

		public Models.Purchase GetPurchase() { return data as Models.Purchase; }
	}

	public class Request
	{
		internal readonly Message reply;

		internal Request(Message reply) { this.reply = reply; }

		public void OnComplete(Message.Callback callback) { UnityEngine.Engine.posted.Add(() => callback(reply)); }
	}

	public class Request<T> : Request
	{
		internal Request(Message<T> reply) : base(reply) { }

		public void OnComplete(Message<T>.Callback callback) { UnityEngine.Engine.posted.Add(() => callback((Message<T>)reply)); }
	}

	public static class Entitlements
	{
		public static Request IsUserEntitledToApplication()
		{
			Debug.Log("[oculus] entitlement check refused");
			return new Request(new Message { IsError = true });
		}
	}

	public static class IAP
	{
		static bool payNext;

		// A test's own call: the next checkout pays.
		public static void PayNextCheckout() { payNext = true; }

		public static Request<Models.Purchase> LaunchCheckoutFlow(string sku)
		{
			bool paid = payNext;
			payNext = false;
			Debug.Log("[oculus] checkout " + sku + (paid ? " paid" : " not paid"));
			return new Request<Models.Purchase>(new Message<Models.Purchase> { IsError = !paid, data = paid ? new Models.Purchase { Sku = sku } : null });
		}

		public static Request ConsumePurchase(string sku) { return new Request(new Message()); }
	}
}
