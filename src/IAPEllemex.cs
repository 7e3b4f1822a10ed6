/*
 * Sets up Unity IAP with every id in m_ProductIds as a non-consumable product and keeps the store
 * controller once initialization succeeds. Purchases and failures are passed to listeners through
 * two events. Receipts are stored separately as PlayerPrefs flags, using the key "receipt_" plus
 * the product id.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app purchases: loads the products from the store and buys them; receipts are kept in
/// PlayerPrefs too, since on some devices the store's own receipt is missing.
/// </summary>
public class IAPEllemex : MonoBehaviour, IStoreListener
{
	public static IAPEllemex instance;
	public string[] m_ProductIds = new string[] { "unlock.all.floors", "unlock.floor.1", "unlock.floor.3", "unlock.floor.4" };

	public event Action<Product, string> onPurchaseFailed;
	public event Action<Product, string> onPurchaseResult;

	IStoreController m_Controller;

	void Awake()
	{
		// The last instance to run Awake becomes the shared instance.
		instance = this;
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string id in m_ProductIds)
		{
			builder.AddProduct(id, ProductType.NonConsumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		m_Controller = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
	}

	public Product GetProduct(string id)
	{
		// Before OnInitialized has stored the controller, this returns null for every id.
		return m_Controller == null ? null : m_Controller.products.WithID(id);
	}

	public void InitiatePurchase(string id)
	{
		m_Controller.InitiatePurchase(GetProduct(id));
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		if (onPurchaseResult != null)
		{
			onPurchaseResult(e.purchasedProduct, "purchased");
		}
		// Returning Complete tells Unity IAP that the purchase is finished and no longer pending.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		if (onPurchaseFailed != null)
		{
			onPurchaseFailed(product, reason.ToString());
		}
	}

	public bool hasReceip(string id)
	{
		// A key that was never saved reads as 0, so an id without a saved receipt counts as not
		// bought.
		return PlayerPrefs.GetInt("receipt_" + id, 0) == 1;
	}

	public void saveReceip(string id)
	{
		PlayerPrefs.SetInt("receipt_" + id, 1);
		PlayerPrefs.Save();
	}
}
