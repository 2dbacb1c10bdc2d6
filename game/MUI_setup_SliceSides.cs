/*
 * Rebuilds the object's mesh as a three-column quad, so the left and right texture margins keep
 * their proportions when the object is stretched. Calculate runs at Start and can be called again
 * after the scale changes. It derives a ratio from texture tiling, texture pixel size and the
 * accumulated world scale. It then places the two inner vertex columns margin times that ratio in
 * from each edge.
 */
using UnityEngine;

public class MUI_setup_SliceSides : MonoBehaviour {

	[Tooltip("Margin: how much texture \nat the sides will not\n be stretched [0-0.5]")]
	public float margin = 0.2f;
	
	void Start () {
		Calculate();
	}
	
	public void Calculate(){
		Material material = GetComponent<Renderer>().sharedMaterial;
		if(!material){
			Debug.Log("Missing material on obj: " + gameObject.name);
			return;
		}
		Vector2 tscale = material.GetTextureScale("_MainTex");
		float ratio = tscale.x / tscale.y;
		
		Texture texture = material.GetTexture("_MainTex");
		ratio *= texture.width * 1.0f / texture.height;

		
		Vector3 fscale = transform.localScale;
		Transform p = transform.parent;
		while(p){
			fscale.x *= p.localScale.x;
			fscale.y *= p.localScale.y;
			fscale.z *= p.localScale.z;
			p = p.parent;
		}
		
		// Example: a 256x64 texture with tiling 1x1 and a world scale of 4x1 gives ratio 1*4/4*1 =
		// 1. With margin 0.2, the inner columns sit at x = -0.3 and 0.3, which matches UV 0.2 and
		// 0.8.
		ratio /= fscale.x;
		ratio *= fscale.y;		
		
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null)
		{
			Debug.LogError("MeshFilter not found!");
			return;
		}
		filter.mesh = new Mesh();

		Mesh mesh = filter.sharedMesh;
		mesh.Clear();

		mesh.vertices = new Vector3[] {
			new Vector3(-0.5f,				0.5f, 0),
			new Vector3(-0.5f + margin*ratio,0.5f, 0),
			new Vector3(0.5f - margin*ratio,0.5f, 0),
			new Vector3(0.5f,				0.5f, 0),
			new Vector3(-0.5f,				-0.5f, 0),
			new Vector3(-0.5f + margin*ratio,-0.5f, 0),
			new Vector3(0.5f - margin*ratio,-0.5f, 0),
			new Vector3(0.5f,				-0.5f, 0)
		};

		mesh.uv = new Vector2[] {
			new Vector2(0, 1),
			new Vector2(margin, 1),
			new Vector2(1-margin, 1),
			new Vector2(1, 1),
			new Vector2(0, 0),
			new Vector2(margin, 0),
			new Vector2(1-margin, 0),
			new Vector2(1, 0)
		};

		// Vertices 0-3 form the top row and 4-7 the bottom row; each of the three columns is drawn
		// as two triangles.
		mesh.triangles = new int[] {
			0, 1, 4,
			1, 5, 4,
			1, 2, 5,
			2, 6, 5,
			2, 3, 6,
			3, 7, 6
		};

		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}
}
