/*
 * Shows and sells one building type on the base screen. Print writes the owned count and localized
 * name, the price, and a fill value for the progress material. Build charges gold or silver at
 * Price and upgrades the structure. It then reprints and re-applies BaseStructures so the new
 * building appears.
 */
using UnityEngine;

public class BuildingTag : MonoBehaviour
{
    public eBuilding type;
    public TextMesh tmN;
    public TextMesh tmP;
    public GameObject btn;
    public Renderer progress;
    public bool useGold;
    public int price = 50;

    public void OnEnable()
    {
        Print();
    }

    public int Price()
    {
        float discount = 1;
        if (Premium.HasBooster((int)eBooster.dc))
            discount = 0.5f;

        // Each owned building adds 20% and each level of skill 2 takes 5% off; the dc booster
        // halves the result, which is truncated to int. Price 50 with 5 owned and skill 0 gives 50
        // × 2 = 100, or 50 with the booster.
        return (int)(price * discount * ((5 + Player.structures[(int)type]) / 5.0f) * ((100 - (float)Player.skills[2] * 5) / 100));
    }
    public void Print()
    {
        int t = (int)type;

        if (type == eBuilding.baloon || type == eBuilding.aa)
        {
            int s = Player.structures[(int)type];
            int m = BaseStructures.GetTotalBuildingsCount(type);

            // The owned count is clamped to the number of registered objects and written back to
            // Player; the build button hides once every slot is filled, as at 3/3.
            if (s > m)
            {
                s = m;
                Player.structures[(int)type] = s;
            }

            tmN.text = string.Empty + s + "/" + m + "x " + Trl.Get("tBuilding_" + t);
            if (btn != null)
                btn.SetActive(s < m);
        }
        else
        {
            tmN.text = string.Empty + Player.structures[(int)type] + "x " + Trl.Get("tBuilding_" + t);
            if (btn != null)
                btn.SetActive(true);
        }

        tmN.gameObject.SendMessage("TextChanged");
        tmP.text = string.Empty + Price();

        float val = 0;
        // Fill is usage over capacity, skipped when nothing is owned to avoid dividing by zero; 6
        // planes in 2 hangars holding 4 each gives 0.75. Baloons and AA keep 0.
        if (Player.structures[(int)type] > 0)
            switch (type)
            {
                case eBuilding.hangar:
                    val = 1f * Player.GetPlanesCount() / (1f * Player.structures[(int)type] * Player.planesInHangar);
                    break;
                case eBuilding.barracks:
                    val = 1.0f * Player.GetPilotsCount() / (Player.pilotsInBarrack * Player.structures[(int)type]);
                    break;
                case eBuilding.fuelTank:
                    val = 1f * Player.GetFuel() / (1f * Player.fuelInTank * Player.structures[(int)type]);
                    break;
                case eBuilding.workshop:
                    val = 1f * Player.repairsDone / Player.structures[(int)type];
                    break;
            }

        progress.material.SetFloat("_progress", val);
    }
    /// <summary>
    /// Price is read before UpgradeStructure for both the check and the deduction, because the
    /// upgrade raises the count that the price depends on.
    /// </summary>
    public void Build()
    {
        if (useGold)
        {
            if (Player.GetGold() < Price())
            {
                Radio.MessageBase("NotEnoughGold");
                MessageBox.ShowGoldInApp(Trl.Get("t_NotEnoughGold"));
                return;
            }

            Player.AddGold(-Price());
            Player.UpgradeStructure(type);

            Premium.BuildStructure();
        }
        else
        {
            if (Player.GetSilver() < Price())
            {
                Radio.MessageBase("NoSilver");
                MessageBox.Show(Trl.Get("t_NoSilver"));
                return;
            }

            Player.AddSilver(-Price());
            Player.UpgradeStructure(type);

            Premium.BuildStructure();
        }

        Print();
        BaseStructures.Apply();
    }
}
