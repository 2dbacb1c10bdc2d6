/*
 * Panel that moves gold between the player's gold and the nations bank exchange balance in steps
 * of 10 and 100, coloring each amount to show whether that transfer can happen. The static isOpen
 * mirrors whether the panel is enabled. Start captures the normal text color and builds the help
 * text before the first UpdateValues; each transfer handler checks the balance, transfers, then
 * refreshes the values.
 */
using UnityEngine;

public class ResourcesMenu : MonoBehaviour
{
	public static bool isOpen;
	public TextMesh transferToNationsBankValue_100;
	public TextMesh transferToNationsBankValue_10;
	public TextMesh transferFromNationsBankValue_100;
	public TextMesh transferFromNationsBankValue_10;
	public Color colorTransferImpossible;
	public TextMesh nationsBankDescription;
	public TextMesh nationsBankCurrentValue;

	/// <summary>
	/// Captured in Start from the 100-to-bank text, so it is unset until Start has run.
	/// </summary>
	protected Color colorTransferNormal;
	protected int transferToBankVal_100 = 100;
	protected int transferToBankVal_10 = 10;
	protected int transferFromBankVal_100 = 100;
	protected int transferFromBankVal_10 = 10;
	protected bool started = false;

	public void Start()
	{
		colorTransferNormal = transferToNationsBankValue_100.color;
		if (nationsBankDescription != null)
		{
			nationsBankDescription.text = Trl.Get("tBankNationsGoldExchangeHelp1");
			if (Premium.bankNationsExchangeCommisionPercent > 0)
			{
				nationsBankDescription.text += "\n" + Trl.GetFormat("tBankNationsGoldExchangeHelp2", Premium.bankNationsExchangeCommisionPercent.ToString());
			}
			nationsBankDescription.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
		}
		UpdateValues();
		started = true;
	}

	public void OnEnable()
	{
		isOpen = true;
		// On the first enable OnEnable runs before Start, so refreshing then would use the
		// uncaptured normal color.
		if (started)
			UpdateValues();
	}

	public void OnDisable()
	{
		isOpen = false;
	}

	private void UpdateValues()
	{
		// The 10 step is capped by the balance: with 7 gold it shows and transfers 7. The 100 step
		// stays fixed and is greyed below 100.
		transferToBankVal_10 = Mathf.Min(10, Player.GetGold());
		transferToNationsBankValue_10.text = transferToBankVal_10.ToString();
		transferToNationsBankValue_10.color = Player.GetGold() <= 0 ? colorTransferImpossible : colorTransferNormal;
		transferToNationsBankValue_100.text = transferToBankVal_100.ToString();
		transferToNationsBankValue_100.color = Player.GetGold() < transferToBankVal_100 ? colorTransferImpossible : colorTransferNormal;
		transferFromBankVal_10 = Mathf.Min(10, Player.GetBankNationsExchangeGold());
		transferFromNationsBankValue_10.text = transferFromBankVal_10.ToString();
		transferFromNationsBankValue_10.color = Player.GetBankNationsExchangeGold() <= 0 ? colorTransferImpossible : colorTransferNormal;
		transferFromNationsBankValue_100.text = transferFromBankVal_100.ToString();
		transferFromNationsBankValue_100.color = Player.GetBankNationsExchangeGold() < transferFromBankVal_100 ? colorTransferImpossible : colorTransferNormal;
		nationsBankCurrentValue.text = CashCounter.GetFormattedValue(Player.GetBankNationsExchangeGold());
	}

	private void OnTransferGoldToBank_100()
	{
		// A 100 transfer is refused when the balance is under 100.
		if (Player.GetGold() < transferToBankVal_100)
			return;
		Player.TransferGoldToBankNationsExchange(transferToBankVal_100);
		// Only transfers into the bank call Player.Save here.
		Player.Save();
		UpdateValues();
	}

	private void OnTransferGoldToBank_10()
	{
		// Any positive gold allows the 10 step; the amount moved is the one computed by the last
		// UpdateValues.
		if (Player.GetGold() <= 0)
			return;
		Player.TransferGoldToBankNationsExchange(transferToBankVal_10);
		Player.Save();
		UpdateValues();
	}

	private void OnTransferGoldFromBank_100()
	{
		if (Player.GetBankNationsExchangeGold() < transferFromBankVal_100)
			return;
		Player.TransferGoldFromBankNationsExchange(transferFromBankVal_100);
		UpdateValues();
	}

	private void OnTransferGoldFromBank_10()
	{
		if (Player.GetBankNationsExchangeGold() <= 0)
			return;
		Player.TransferGoldFromBankNationsExchange(transferFromBankVal_10);
		UpdateValues();
	}
}
