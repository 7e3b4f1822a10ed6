using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app purchases: loads the products from the store and buys them; receipts are kept in
/// PlayerPrefs too, since on some devices the store's own receipt is missing.
/// </summary>
public class IAPEllemex : MonoBehaviour
{
	public static IAPEllemex instance;
	public string[] m_ProductIds = new string[] { "unlock.all.floors", "unlock.floor.1", "unlock.floor.3", "unlock.floor.4" };

	public event Action<Product, string> onPurchaseFailed;
	public event Action<Product, string> onPurchaseResult;

	void Awake()
	{
		instance = this;
		Store.Initialize(m_ProductIds);
	}

	public Product GetProduct(string id)
	{
		return Store.GetProduct(id);
	}

	public void InitiatePurchase(string id)
	{
		Product product = Store.GetProduct(id);
		if (product != null && Store.Purchase(product))
		{
			if (onPurchaseResult != null)
			{
				onPurchaseResult(product, "purchased");
			}
		}
		else if (onPurchaseFailed != null)
		{
			onPurchaseFailed(product, product == null ? "unavailable" : "unpaid");
		}
	}

	public bool hasReceip(string id)
	{
		return PlayerPrefs.GetInt("receipt_" + id, 0) == 1;
	}

	public void saveReceip(string id)
	{
		PlayerPrefs.SetInt("receipt_" + id, 1);
		PlayerPrefs.Save();
	}
}
