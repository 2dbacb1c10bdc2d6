using UnityEngine;

/// <summary>
/// The plane shown in the hangar: currentPlane (its object), planeBody and playerPlane (the owned
/// plane, or an unowned one while a plane is shown for sale).
/// </summary>
public class PlayerPlanes : MonoBehaviour
{
	public static PlayerPlanes instance;
	public static PlayerPlane playerPlane;
	public static GameObject currentPlane;
	public static PlaneBody planeBody;

	public bool isShop;

	public void Awake()
	{
		instance = this;
	}

	public static void LoadPlane(GameObject prefab)
	{
		if (currentPlane != null)
			Destroy(currentPlane);
		currentPlane = Instantiate(prefab);
		currentPlane.name = prefab.name;
		if (instance != null)
			currentPlane.transform.position = instance.transform.position;
		planeBody = currentPlane.GetComponent<PlaneBody>();
		playerPlane = Player.planes.Find(p => p.prefabID == prefab.name);
		if (playerPlane == null)
			return;
		PlaneColorSetup s = playerPlane.colorSetup ?? AirplaneMaterialManager.GetSetupByID(playerPlane.colorID);
		if (s != null)
			planeBody.SetColorSetup(s);
	}

	public void StartPlaneShop(GameObject prefab)
	{
		isShop = true;
		LoadPlane(prefab);
		playerPlane = new PlayerPlane { prefabID = prefab.name };
		playerPlane.InitPilots();
		playerPlane.InitUpgrades();
		playerPlane.InitHP();
	}

	public void ResetIsShop()
	{
		isShop = false;
	}

	// The first plane is free: the player owns none yet.
	public static bool IsFreePlanePurchaseNow(int price)
	{
		return Player.GetPlanesCount() == 0;
	}

	public static void PrintState()
	{
		string s = "+++ PlayerPlanes.PrintState";
		foreach (PlayerPlane p in Player.planes)
			s += " | " + p.prefabID + " state " + p.state + " seats " + string.Join(",", p.seats);
		Debug.Log(s);
	}
}
