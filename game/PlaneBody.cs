using UnityEngine;

/// <summary>
/// A plane; its prefab id is its GameObject's name, e.g. "Ef__Spitfire_V".
/// </summary>
public class PlaneBody : MonoBehaviour
{
	public float speed;
	public bool blockFrontDecal;
	public bool blockSideDecal;
	// The kind of each seat.
	public ePilotSkill[] pilotType;
	public Texture icon;
	public bool premiumOnly;
	public int price;

	public string GetPlaneNameShort()
	{
		return ShortName(gameObject.name);
	}

	// "Ef__Spitfire_V" -> "Spitfire V"
	public static string ShortName(string id)
	{
		int i = id.IndexOf("__");
		return (i < 0 ? id : id.Substring(i + 2)).Replace('_', ' ');
	}

	public void SetColorSetup(PlaneColorSetup s)
	{
		foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>())
		{
			Material m = r.material;
			for (int i = 0; i < s.colors.Length; i++)
				m.SetColor("_Color" + (i + 1), s.colors[i]);
			m.SetFloat("_MapA", s.texAid);
			m.SetFloat("_MapB", s.texBid);
			for (int i = 0; i < s.decals.Length; i++)
				m.SetFloat("_Decal" + i, s.decals[i].id);
		}
	}
}
