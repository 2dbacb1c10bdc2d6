/*
 * Shows the premium-mode text and, when premium mode is off, shows the buttons and an ad-video
 * icon whose callback grants one day of premium. Disabling the window hides the icon.
 */
using UnityEngine;

public class PremiumModeWindow : MonoBehaviour
{
	public TextMesh tm;
	public GameObject[] buttons;
	
	public void OnEnable()
	{
		Print();
		Debug.Log("+++ PremiumModeWindow.OnEnable");
	}
	
	public void Print()
	{
		var isPremiumMode = Premium.IsPremiumMode();
		foreach( var b in buttons ) 
		{
			b.SetActive( !isPremiumMode );
		}

		tm.text = Premium.GetPremiumModeText();
		tm.gameObject.SendMessage("TextChanged");

		if (!isPremiumMode)
		{
			AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.premiumMode);

			// A new callback is registered each time Print runs while premium mode is off.
			AdVedioCallBack.Instance.SetCallback(() =>
			{
				var toastContent = "Get 1 day Premium Mode!";
				Adunion4Unity.Instance.Toast(toastContent);

				Premium.AddPremiumModeDays(1);
			});
		}
	}
	
	public void OnDisable()
	{
		Debug.Log("+++ PremiumModeWindow.OnDisable");
		Adunion4Unity.Instance.HiddenVideoIcon();
	}
}
