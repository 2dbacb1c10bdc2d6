using UnityEngine;

/// <summary>
/// A pilot; its index in Player.pilots is what plane seats store. Saved as "id,wounded,skills".
/// </summary>
public class Pilot
{
	static readonly string[] names = { "Baker", "Miller", "Hunt", "Carter", "Walsh", "Reed", "Stone", "Fox" };
	// Portraits Resources/Pilots/pilot_0 .. pilot_3.
	const int portraits = 4;

	public int[] skills = new int[4];
	public int id;
	public bool wounded;

	// A new recruit of that kind, with 1 to 3 levels of its skill.
	public void Init(ePilotSkill kind)
	{
		id = Random.Range(0, names.Length);
		skills = new int[4];
		skills[(int)kind] = Random.Range(1, 4);
		wounded = false;
	}

	public ePilotState GetState()
	{
		if (wounded)
			return ePilotState.wounded;
		return Player.GetPlayerPlaneWithPilot(this) != null ? ePilotState.inPlane : ePilotState.readyForAction;
	}

	public bool IsWounded() { return wounded; }

	public Material GetMaterial() { return Resources.Load("Pilots/pilot_" + id % portraits) as Material; }

	// 20 gold a skill level.
	public int RecruitPrice()
	{
		int c = 0;
		foreach (int s in skills)
			c += s;
		return c * 20;
	}

	public string GetName() { return names[id % names.Length]; }

	public void RemoveFromPlane()
	{
		PlayerPlane pp = Player.GetPlayerPlaneWithPilot(this);
		if (pp != null)
			pp.SetPilot(System.Array.IndexOf(pp.seats, Player.GetPilotIndex(this)), -1);
	}

	internal string ToSave()
	{
		return id + "," + (wounded ? 1 : 0) + "," + string.Join(" ", skills);
	}

	internal static Pilot FromSave(string s)
	{
		string[] f = s.Split(',');
		return new Pilot { id = int.Parse(f[0]), wounded = f[1] == "1", skills = Player.Ints(f[2]) };
	}
}
