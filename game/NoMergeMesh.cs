/*
 * Renames its game object to "x" when it wakes.
 */
using UnityEngine;

public class NoMergeMesh : MonoBehaviour {
	
	public void Awake () {
		gameObject.name = "x";
	}
}
