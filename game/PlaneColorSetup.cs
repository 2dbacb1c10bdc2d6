using UnityEngine;

[System.Serializable]
public class PlaneColorSetup {
	// The six paint slots, the map (pattern) ids A and B, and four decals.
	public Color[] colors;
	public int texAid;
	public int texBid;
	public Decal[] decals;
	
	public PlaneColorSetup(){
		colors = new Color[6];
		for(int i=0; i<colors.Length; i++){
			colors[i] = Color.white;
		}
		decals = new Decal[4];
		for(int i=0; i<decals.Length; i++){
			decals[i] = new Decal();
		}
	}
	
	public void CopyFrom(PlaneColorSetup s){
		colors = (Color[])s.colors.Clone();
		texAid = s.texAid;
		texBid = s.texBid;
		decals = new Decal[s.decals.Length];
		for(int i=0; i<decals.Length; i++){
			decals[i] = new Decal();
			decals[i].CopyFrom(s.decals[i]);
		}
	}
}
