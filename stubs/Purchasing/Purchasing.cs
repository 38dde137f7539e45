// Stand-in for Unity IAP (UnityEngine.Purchasing) and its receipt check (UnityEngine.Purchasing.Security).
// The billing stand-in: it initialises with the products the game registers, and every purchase answers
// unpaid (OnPurchaseFailed). The receipt validator has no store key (the Tangle data is empty) and
// always refuses, so the purchase check stays in force.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	/// <summary>Only named by the game's listener: this store's initialisation does not fail.</summary>
	public enum InitializationFailureReason { }
	public enum PurchaseFailureReason { PaymentDeclined = 5 }

	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductDefinition(string id) { this.id = id; }
	}

	/// <summary>What the store says of a product; with no store here there is no price to show.</summary>
	public class ProductMetadata
	{
		public string localizedPriceString { get; private set; }
		public ProductMetadata(string price) { localizedPriceString = price; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public string receipt { get; private set; }
		internal Product(ProductDefinition d) { definition = d; metadata = new ProductMetadata(""); }
	}

	public class ProductCollection
	{
		public Product[] all { get; private set; }
		internal ProductCollection(Product[] all) { this.all = all; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
	}

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule sInstance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return sInstance; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener, builder.products.Select(d => new Product(d)).ToArray());
			listener.OnInitialized(store, store);
		}
	}

	class Store : IStoreController, IExtensionProvider
	{
		readonly IStoreListener mListener;
		public ProductCollection products { get; private set; }
		public Store(IStoreListener listener, Product[] all) { mListener = listener; products = new ProductCollection(all); }

		// No Apple store here: no extension of it.
		public T GetExtension<T>() where T : IStoreExtension { return default(T); }

		public void InitiatePurchase(Product product)
		{
			Console.WriteLine("[billing] " + product.definition.id + ": payment declined");
			mListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt { }

	public class IAPSecurityException : Exception
	{
		public IAPSecurityException(string message) : base(message) { }
	}

	/// <summary>The store keys, generated into a project by the IAP obfuscator: none here.</summary>
	public static class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }
	public static class AppleTangle { public static byte[] Data() { return new byte[0]; } }

	public class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

		/// <summary>There is no store key to check a receipt's signature with, so every receipt is refused.</summary>
		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new IAPSecurityException("no store key: the receipt cannot be verified");
		}
	}
}
