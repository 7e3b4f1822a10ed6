/*
 * Acts as a purchase button for one in-app product. Start first checks whether the product is
 * already owned, either through the store receipt or a saved receipt under the current or legacy
 * id. If it is owned, Start saves the receipt and removes removeObjectOnSucsses without wiring up
 * the button. Otherwise it shows the price, starts a purchase on release and listens for results.
 * A successful result for this id has the same effect as a prior purchase.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPBuyButton : MonoBehaviour
{
    private IAPEllemex _iap;

    public string producktId;

    private UnityEngine.Purchasing.Product product;

    private Button button;

    public Text priceText;

    public GameObject removeObjectOnSucsses;
    void Start()
    {

        _iap = IAPEllemex.instance;
        // A null product means the store has no entry for this id. Ownership can then come only
        // from a saved receipt.
        product = _iap.GetProduct(producktId);
        Debug.Log("product null " + product + " inctance null " + _iap);
        if (product == null)
        {
            // Check ohr old ID
            if (_iap.hasReceip(producktId) || _iap.hasReceip(GetOldID(producktId)))
            {
                Debug.Log("destoy "+name);
                // The receipt is saved under the current id even when it was found under the
                // legacy one.
                _iap.saveReceip(producktId);
                if (removeObjectOnSucsses)
                {
                    Destroy(removeObjectOnSucsses);
                }
                return;
            }
        }
        else if (product.hasReceipt || _iap.hasReceip(producktId) || _iap.hasReceip(GetOldID(producktId)))
        {
            // forn new version security, receip should by in product but on some devices it does not work
            _iap.saveReceip(producktId);
            if (removeObjectOnSucsses)
            {
                Destroy(removeObjectOnSucsses);
            }
            return;
        }

        // When the product is null and not owned, the price text is left unchanged, but the button
        // is still wired.
        if (product != null)
            priceText.text = product.metadata.localizedPriceString;
        button = GetComponent<Button>();
        button.OnRelease += Button_OnRelease;

        _iap.onPurchaseFailed += _iap_onPurchaseFailed;
        _iap.onPurchaseResult += _iap_onPurchaseResult;
    }

    private void _iap_onPurchaseResult(Product e, string result)
    {
        // Every button subscribes to the shared IAP events, so each one filters for its own
        // product id.
        if (e.definition.id ==  producktId)
        {
            _iap.saveReceip(producktId);
            DestroyObject(removeObjectOnSucsses);
        }
    }

    /// <summary>
    /// Maps current product ids to their legacy names. For example, "unlock.floor.1" becomes
    /// "unlock_foor1". Ids not listed come back unchanged, so the two receipt checks then test the
    /// same id.
    /// </summary>
    private string GetOldID(string name)
    {
        if (name == "unlock.all.floors")
        {
            return "unlock_all";
        }
        else if (name == "unlock.floor.1")
        {
            return "unlock_foor1";
        }
        else  if (name == "unlock.floor.3")
        {
            return "unlock_foor3";
        }
        else if (name == "unlock.floor.4")
        {
            return "unlock_foor4";
        }
        return name;
    }

    private void _iap_onPurchaseFailed(Product e, string result)
    {
    }

    private void Button_OnRelease(TouchInfo touchInfo)
    {
        print("Button_OnRelease> " + producktId);
        _iap.InitiatePurchase(producktId);
    }
}
