using UnityEngine;

/// <summary>
/// A store button: shows its sku's name and, on click, pays it through the pay SDK. When
/// AdPayCallback reports the payment, the purchase is recorded and OnPurchasedIAP goes upwards.
/// </summary>
public class IAP_click_Purchase : MonoBehaviour
{
	public string sku = string.Empty;
	public string nameTextFormat = "tIAPNameFormat";

	void Start()
	{
		if (sku.Length > 0)
			SetSku(sku);
	}

	public void SetSku(string s)
	{
		sku = s;
		TextMesh tm = GetComponentInChildren<TextMesh>(true);
		if (tm == null)
			return;
		tm.text = Trl.GetFormat(nameTextFormat, Trl.Get("tIAP_" + sku));
		tm.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
	}

	public void Click()
	{
		Debug.Log("+++ IAP_click_Purchase.Click " + sku);
		Adunion4Unity pay = Adunion4Unity.Instance;
		AdPayCallback.Instance.SetCallback(OnPaid);
		pay.Pay(sku);
	}

	void OnPaid(string payStr)
	{
		Debug.Log("+++ IAP_click_Purchase paid " + sku);
		PlayerPrefs.SetInt("InAppPurchased", 1);
		PlayerPrefs.Save();
		if (this)
			gameObject.SendMessageUpwards("OnPurchasedIAP", this);
	}
}
