/*
 * Serializable holder for a decal id, with a copy from another decal.
 */
using UnityEngine;

[System.Serializable]
public class Decal  {
	public int id;
	
	public void CopyFrom(Decal d){
		id = d.id;
	}
}
