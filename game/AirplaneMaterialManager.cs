using UnityEngine;

public class AirplaneMaterialManager {
	
	/// <summary>
	/// A new copy of the preset for an id: the id picks slots 0 and 1 from palette A and the rest
	/// from palette B, its hundreds and tens digits the maps A and B (230 gives 2 and 3), and
	/// the decals follow its last digit.
	/// </summary>
	public static PlaneColorSetup GetSetupByID(int id){
		PlaneColorSetup s = new PlaneColorSetup();
		Color[] a = ColorsList.GetListA();
		Color[] b = ColorsList.GetListB();
		for(int i=0; i<s.colors.Length; i++){
			Color[] l = i < 2 ? a : b;
			s.colors[i] = l[(id + i * 3) % l.Length];
		}
		s.texAid = id / 100 % 10;
		s.texBid = id / 10 % 10;
		for(int i=0; i<s.decals.Length; i++){
			s.decals[i].id = (id + i) % 10;
		}
		return s;
	}
}
