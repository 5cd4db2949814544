// Stand-in for Unity IAP with a store that answers unpaid: it initialises with the products the
// game adds, none owned, and every purchase fails (OnPurchaseFailed). Only the tests complete a
// purchase, by calling the game's ProcessPurchase themselves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	public class IDs : IEnumerable
	{
		internal readonly Dictionary<string, string> ids = new Dictionary<string, string> ();
		public void Add (string id, string store) => ids[store] = id;
		public IEnumerator GetEnumerator () => ids.GetEnumerator ();
	}

	public class ProductDefinition
	{
		public string id, storeSpecificId;
		public ProductType type;
		public ProductDefinition (string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		public string localizedTitle, localizedDescription, isoCurrencyCode = "USD", localizedPriceString;
		public decimal localizedPrice;
	}

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase = true, hasReceipt;
		public string receipt;

		public Product (ProductDefinition definition)
		{
			this.definition = definition;
			// Metadata here is made from the ids, with the price string "-" and price 0, where
			// Unity IAP fills it from the store.
			metadata = new ProductMetadata { localizedTitle = definition.id, localizedDescription = definition.storeSpecificId, localizedPriceString = "-" };
		}
	}

	public class ProductCollection
	{
		public Product[] all;
		public Product WithStoreSpecificID (string id) => all.FirstOrDefault (p => p.definition.storeSpecificId == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
		public PurchaseEventArgs (Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product item, PurchaseFailureReason r);
	}

	public interface IGooglePlayConfiguration
	{
		void SetPublicKey (string key);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance () => new StandardPurchasingModule ();
	}

	public class ConfigurationBuilder : IGooglePlayConfiguration
	{
		internal readonly List<Product> products = new List<Product> ();
		public static ConfigurationBuilder Instance (StandardPurchasingModule module) => new ConfigurationBuilder ();
		public T Configure<T> () => (T)(object)this;
		public void SetPublicKey (string key) { }

		public ConfigurationBuilder AddProduct (string id, ProductType type, IDs storeIDs)
		{
			products.Add (new Product (new ProductDefinition (id, storeIDs.ids[GooglePlay.Name], type)));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		class Store : IStoreController, IExtensionProvider
		{
			public IStoreListener listener;
			public ProductCollection products { get; set; }

			/// <summary>
			/// Every purchase fails with PaymentDeclined before this returns; in Unity IAP the
			/// store's purchase flow runs and the result comes later.
			/// </summary>
			public void InitiatePurchase (Product product)
			{
				Debug.Log ("[store] purchase of " + product.definition.storeSpecificId + " declined");
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		/// <summary>
		/// Calls OnInitialized at once, before Initialize returns, with every added product; Unity
		/// IAP answers later, after reaching the store.
		/// </summary>
		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store { listener = listener, products = new ProductCollection { all = builder.products.ToArray () } };
			listener.OnInitialized (store, store);
		}
	}
}
