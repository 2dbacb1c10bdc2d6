using UnityEngine;

// A button of the paint lists (PaintDecalList clones it): one colour, or one map or decal.
public class PaintDecalButton : MonoBehaviour {
	
	public GameObject lockIcon;
	
	private Color color;
	private string textureName = string.Empty;
	private int decal;
	private bool isDecal;
	private bool locked;
	
	public void SetPaintColor(Color c){
		color = c;
		isDecal = false;
		Renderer r = GetComponent<Renderer>();
		if(r != null)r.material.SetColor("_Color", c);
	}
	
	public void SetTextureName(string n){
		textureName = n;
	}
	
	/// <summary>
	/// Map ids come negative, decal ids positive; the icon is textureName plus the plain id.
	/// </summary>
	public void SetDecal(int id){
		decal = id;
		isDecal = true;
		Renderer r = GetComponent<Renderer>();
		if(r != null)r.material.mainTexture = Resources.Load(textureName + Mathf.Abs(id)) as Texture;
	}
	
	public void Locked(bool l){
		locked = l;
		if(lockIcon != null)lockIcon.SetActive(l);
	}
	
	public void Click(){
		if(locked)return;
		if(isDecal){
			PaintDecalList.instance.SetDecal(Mathf.Abs(decal));
		} else {
			PaintDecalList.instance.PaintColor(color);
		}
	}
}
