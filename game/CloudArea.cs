/*
 * Draws a field of clouds as one mesh that holds a quad per CloudSegment, and keeps the quads
 * ordered far to near from the camera. Create builds random segments and the mesh. Update starts a
 * sort coroutine every 2.31 seconds, which orders segments by distance over several frames. The
 * sort then rewrites only the triangle indices, since each segment keeps its own four vertices.
 * The sorting flag keeps a second sort from starting while one is running.
 */
using UnityEngine;

using System.Collections;

public class CloudArea : MonoBehaviour
{
	public		static	Transform		sun;

	public		float					spread	= 3000;

				CloudSegment[]			segments;
				int						segmentsCount;

	private		static	CloudArea		instance;

				float					time;

				bool					lastSortSuccesful;

				bool					sorting;

				Mesh					mesh;
	
	public void Awake()
	{
		instance = this;
		// The first sort runs one second after Awake.
		time = Time.time + 1f;
	}

	public static void Create(int num)
	{
		if(!instance)
			return;

		if(num < 1)
		{
			Hide();
			return;
		}

		instance.gameObject.SetActive(true);
		// At least 5 segments are built, so Create(2) gives 5; any count below 1 hides the area
		// instead.
		instance.CreateInt(Mathf.Max(5, num));
	}

	public static void Hide()
	{
		if(!instance)
			return;

		instance.gameObject.SetActive(false);
		// Hiding stops the running sort, so the next one may start.
		instance.sorting = false;
	}

	void CreateInt(int num)
	{
		// Resets the transform so segment offsets act as world positions.
		transform.position = new Vector3(0,0, 0);
		transform.rotation = Quaternion.identity;

		segmentsCount = num;
		segments = new CloudSegment[num];

		segmentsCount = 0;
		for(int i=0; i<num; i++)
		{
			// x and z fall within ±spread and height within 0..500, before CheckH lifts the cloud
			// clear of the ground.
			Vector3 offset = new Vector3(Random.Range(-spread, spread), Random.Range(0, 500), Random.Range(-spread, spread));

			segments[segmentsCount] = new CloudSegment();
			segments[segmentsCount].Init(i, offset);
			segmentsCount++;
		}

		// While a sort is running no new one starts; setting time to 0 lets Update start one on
		// the first frame after it ends.
		if(!sorting)
			StartCoroutine(UpdateClouds());
		else
			time = 0;

		GenerateMesh();

		GraphicQuality.clouds = gameObject;
	}

	public void Update()
	{
		if(time > Time.time)
			return;

		if(sorting)
			return;

		time = Time.time + 2.31f;

		StartCoroutine(UpdateClouds());
	}

	public		IEnumerator		UpdateClouds()
	{
		yield return StartCoroutine(Sort());
			
		// The mesh is rewritten only when the sort moved at least one segment.
		if(lastSortSuccesful)
			UpdateMesh();
	}

	IEnumerator Sort()
	{
		if(segments == null)
			yield break;

		if(sorting)
			yield break;

		sorting = true;
		lastSortSuccesful = false;

		Vector3 camPos = PlaneCamera.t.position;
		for(int i=0; i<segments.Length; i++)
		{
			CloudSegment cs = segments[i];
			// Squared distance, scaled down; the scaling does not change the order.
			cs.dist = Vector3.SqrMagnitude(cs.offset - camPos) / 1000f;
		}

		// Distances are taken on this frame, and the comparisons start on the next one.
		yield return null;

		int comparisons = 0;
		for(int i=0; i<segmentsCount-1; i++)
		{
			CloudSegment cmp = segments[i];
			for(int j=i+1; j<segmentsCount; j++)
			{
				comparisons ++;

				CloudSegment s = segments[j];
				// A farther segment is swapped into slot i, so the array ends up farthest first.
				if(cmp.dist < s.dist)
				{
					lastSortSuccesful = true;

					Swap(j, i);
					cmp = segments[i];
				}
			}

			// Yields once more than 200 comparisons have built up, checked at the end of each
			// outer pass: with 30 segments, passes 0 to 7 make 204 comparisons, so the first yield
			// follows pass 7.
			if(comparisons > 200)
			{
				comparisons = 0;
				yield return null;
			}
		}
		sorting = false;

	}

	void Swap(int a, int b)
	{
		CloudSegment temp = segments[a];
		segments[a] = segments[b];
		segments[b] = temp;
	}

	void GenerateMesh()
	{
		Vector3[] vertices = new Vector3[segmentsCount * 4];
		int[] triangles = new int[segmentsCount * 6];
		Vector2[] uv = new Vector2[segmentsCount * 4];
		Color[] colors = new Color[segmentsCount * 4];

		for(int i=0; i<segmentsCount; i++)
		{
			CloudSegment seg = segments[i];
			
			Vector3 o = seg.offset;
			
			int vertexIndex = i * 4;
			
			// All four corners start at the segment's position; only their UV and color differ.
			vertices[vertexIndex + 0] = o;
			vertices[vertexIndex + 1] = o;
			vertices[vertexIndex + 2] = o;
			vertices[vertexIndex + 3] = o;
			
			// Each tile is a quarter of the texture's width and height, a 4×4 atlas with its
			// origin at seg.uv.
			float uvMul = 0.25f;
			// Swapping the UVs of corners 2 and 3 on even segments transposes the tile, mirroring
			// it across its diagonal.
			if(i % 2 == 1)
			{
				uv[vertexIndex + 0] = seg.uv + new Vector2(1, 1) * uvMul;
				uv[vertexIndex + 1] = seg.uv + new Vector2(0, 0) * uvMul;
				uv[vertexIndex + 2] = seg.uv + new Vector2(1, 0) * uvMul;
				uv[vertexIndex + 3] = seg.uv + new Vector2(0, 1) * uvMul;
			}
			else
			{
				uv[vertexIndex + 0] = seg.uv + new Vector2(1, 1) * uvMul;
				uv[vertexIndex + 1] = seg.uv + new Vector2(0, 0) * uvMul;
				uv[vertexIndex + 3] = seg.uv + new Vector2(1, 0) * uvMul;
				uv[vertexIndex + 2] = seg.uv + new Vector2(0, 1) * uvMul;
			}
			
			colors[vertexIndex + 0] = new Color(1, 0.5f, 1.0f, 1);
			colors[vertexIndex + 1] = new Color(0.7f, 0.5f, 0.0f, 0);
			colors[vertexIndex + 2] = new Color(0.9f, 0, 0.5f, 0.65f);
			colors[vertexIndex + 3] = new Color(0.9f, 1, 0.5f, 0.65f);
			
			// Indices follow seg.triangle, which equals i at this point; after sorting, slot i
			// still points to its own segment's vertices.
			vertexIndex = seg.triangle * 4;
			
			int trianglesIndex = i * 6;
			
			triangles[trianglesIndex + 0] = vertexIndex + 0;
			triangles[trianglesIndex + 1] = vertexIndex + 3;
			triangles[trianglesIndex + 2] = vertexIndex + 2;
			triangles[trianglesIndex + 3] = vertexIndex + 1;
			triangles[trianglesIndex + 4] = vertexIndex + 2;
			triangles[trianglesIndex + 5] = vertexIndex + 3;
		}

		mesh = GetComponent<MeshFilter>().mesh;

		if(mesh == null)
			mesh = new Mesh();
		GetComponent<MeshFilter>().mesh = null;

		mesh.Clear();
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uv;
		mesh.colors = colors;
		mesh.RecalculateBounds();

		GetComponent<MeshFilter>().mesh = mesh;
	}

	void UpdateMesh()
	{
		int[] triangles = new int[segmentsCount * 6];
		for(int i=0; i<segmentsCount; i++)
		{
			CloudSegment seg = segments[i];
			
			int vertexIndex = seg.triangle * 4;
			int trianglesIndex = i * 6;
			
			triangles[trianglesIndex + 0] = vertexIndex + 0;
			triangles[trianglesIndex + 1] = vertexIndex + 3;
			triangles[trianglesIndex + 2] = vertexIndex + 2;
			triangles[trianglesIndex + 3] = vertexIndex + 1;
			triangles[trianglesIndex + 4] = vertexIndex + 2;
			triangles[trianglesIndex + 5] = vertexIndex + 3;
		}
		
		// Only the index order changes, so the quads are drawn in the sorted far-to-near order.
		mesh.triangles = triangles;
		
		GetComponent<MeshFilter>().mesh = mesh;
	}
}
