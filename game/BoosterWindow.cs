/*
 * Shows the name, description and icon of the booster currently held in Tokens.booster, which
 * BoosterTag.Click sets, reading that token again each time the window is enabled.
 */
using UnityEngine;

public class BoosterWindow : MonoBehaviour
{
    public Renderer icon;
    public TextMesh tm;
    public TextMesh tmD;

    public void OnEnable()
    {
        // Refreshed only on enable, not every frame, so a token change while the window stays open
        // is not shown.
        Print();
    }
    public void Print()
    {
        tm.text = Premium.GetBoosterName((int)Tokens.booster);
        // Without DontRequireReceiver, SendMessage logs an error if no component handles
        // TextChanged.
        tm.gameObject.SendMessage("TextChanged");

        tmD.text = Premium.GetBoosterDescription((int)Tokens.booster, true);
        tmD.gameObject.SendMessage("TextChanged");

        icon.material = Premium.GetBoosterMaterial((int)Tokens.booster);
    }
}
