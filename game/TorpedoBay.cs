using UnityEngine;

public class TorpedoBay : MonoBehaviour
{
    public int torpedos;
    // The torpedo models under the plane; Fill shows the first torpedos of them.
    public GameObject[] models;

    public void Fill()
    {
        if (models == null)
            return;
        for (int i = 0; i < models.Length; i++)
            if (models[i] != null)
                models[i].SetActive(i < torpedos);
    }
}
