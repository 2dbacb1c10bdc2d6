/*
 * Builds a bridge at height 20 between two points from copies of a segment prefab. The segments
 * are stretched so that a whole number of them fits the distance, with an end piece at each end.
 * Only the middle segment carries the static party and objective flag; the others get no party.
 * The static count is set to 1 on each build and reset to 0 by Destroyed.
 */
using UnityEngine;

public class Bridge : MonoBehaviour
{
    public GameObject prefab;
    public GameObject prefabEnd;
    public static int count;
    public static eParty party;
    public static bool isObjective;

    public void Generate(Vector3 posS, Vector3 posE)
    {
        prefab.SetActive(false);

        posS.y = 20f;
        posE.y = 20f;
        // Both ends end up at the same height; since both were just set to 20, that height is 20.
        posE.y = Mathf.Max(posE.y, posS.y);
        posS.y = posE.y;

        float l;
        l = prefab.GetComponent<Renderer>().bounds.size.z;

        transform.position = posS;
        transform.LookAt(posE);

        float d = (posS - posE).magnitude;
        // n is rounded to the nearest whole count. For example, d 97 with l 10 gives n 9, and the
        // remainder 7 exceeds 3, so n becomes 10. Then r is 0.97 and each segment is 9.7 long.
        int n = (int)(d / l);

        count = 1;

        if ((d - n * l) > ((n + 1) * l - d))
            n++;

        float r = d * 1f / (n * l);

        l *= r;

        Vector3 s;

        s = prefab.transform.localScale;
        s.z *= r;
        prefab.transform.localScale = s;

        prefab.SetActive(true);
        // The first segment's centre is half a length from the start, and each copy i sits i
        // lengths further along.
        Vector3 p = posS + transform.forward * l / 2;
        prefab.transform.position = p;
        prefab.transform.rotation = transform.rotation;



        s = prefabEnd.transform.localScale;
        s.z *= r;
        prefabEnd.transform.localScale = s;
        prefabEnd.SetActive(true);
        prefabEnd.transform.position = p;
        prefabEnd.transform.rotation = transform.rotation;

        int i = 0; GameObject o = null;

        for (i = 1; i < n; i++)
        {
            o = Instantiate(prefab, p + i * l * transform.forward, prefab.transform.rotation);
            o.transform.parent = transform;
            o.SendMessage("SetDestroyCallback", gameObject);

            // Only the copy at i equal to n / 2 gets the party and objective. When n is 1 there
            // are no copies, so the original prefab gets them instead.
            if (i == n / 2)
            {
                o.SendMessage("SetParty", party);
                o.SendMessage("SetObjective", isObjective);
            }
            else
                o.SendMessage("SetParty", eParty.none);

        }

        if (n > 1)
            prefab.SendMessage("SetParty", eParty.none);
        else
        {
            prefab.SendMessage("SetParty", party);
            prefab.SendMessage("SetObjective", isObjective);
        }

        prefab.SendMessage("SetDestroyCallback", gameObject);

        // After the loop i equals n, so decrementing it places the second end piece on the last
        // segment's centre, turned 180 degrees to face the start.
        i--;
        o = Instantiate(prefabEnd, p + i * l * transform.forward, prefabEnd.transform.rotation);
        o.transform.parent = transform;
        o.transform.Rotate(0, 180, 0);
    }

    public void Destroyed()
    {
        count = 0;
    }
}
