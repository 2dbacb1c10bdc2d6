using UnityEngine;

/// <summary>
/// The body of a vehicle, bridge segment or plane: its party, objective flag and who hears of its
/// destruction.
/// </summary>
public class Hull : MonoBehaviour
{
    public eParty party = eParty.none;
    public bool objective;
    GameObject destroyCallback;

    // The Hull on t or on its nearest parent that has one.
    public static Hull Get(Transform t)
    {
        while (t != null)
        {
            Hull h = t.GetComponent<Hull>();
            if (h != null)
                return h;
            t = t.parent;
        }
        return null;
    }

    public void SetParty(eParty p)
    {
        party = p;
    }

    public void SetObjective(bool o)
    {
        objective = o;
    }

    public void SetDestroyCallback(GameObject o)
    {
        destroyCallback = o;
    }

    public void OnDestroy()
    {
        if (destroyCallback != null)
            destroyCallback.SendMessage("Destroyed", SendMessageOptions.DontRequireReceiver);
    }
}
