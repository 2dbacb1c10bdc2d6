using UnityEngine;

/// <summary>
/// A store button: shows its sku's name and, on click, pays it through the pay SDK. When
/// AdPayCallback reports the payment, the purchase is recorded, the sku's goods are given, the
/// player is saved and OnPurchasedIAP goes upwards.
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
		Give(sku);
		Player.Save();
		if (this)
			gameObject.SendMessageUpwards("OnPurchasedIAP", this, SendMessageOptions.DontRequireReceiver);
	}

	// What a sku of Adunion4Unity.skuArr sells, read from its name: gold_N gives N gold, premium_Nd
	// or _Ny days of premium mode, a plane's sku (IAPSku.planes) that plane, as a free plane is
	// given. Nothing tells what the bombers, fighters and pack skus hold; remove_ads is
	// AdPayCallback.CheckADFree's.
	static void Give(string s)
	{
		const string gold = "sku_warplanes_gold_", premium = "sku_warplanes_premium_";
		if (s.StartsWith(gold))
			Player.AddGold(int.Parse(s.Substring(gold.Length)));
		else if (s.StartsWith(premium))
		{
			string n = s.Substring(premium.Length);
			Premium.AddPremiumModeDays(int.Parse(n.Substring(0, n.Length - 1)) * (n.EndsWith("y") ? 365 : 1));
		}
		else
			for (int i = 0; i < IAPSku.planes.GetLength(0); i++)
				if (s == IAPSku.planes[i, 1])
					// The store's planes are German: the colour AdVedioCallBack gives the German free planes.
					AdVedioCallBack.Instance.AddPlane(IAPSku.planes[i, 0], 300);
	}
}
