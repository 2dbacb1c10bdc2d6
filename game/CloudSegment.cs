/*
 * Holds one cloud quad's position, sort distance, vertex block index and atlas tile. Init hands
 * out tiles in turn from a static counter shared by all segments, then lifts the cloud to at least
 * 350 units above the first hit of a downward sphere cast.
 */
using UnityEngine;


[System.Serializable]
public class CloudSegment
{
				public		int			triangle;

				public		float		dist;

				static		int			uvIndex;

				public		Vector3		offset;

				public		Vector2		uv;

	public void Init(int t, Vector3 _offset)
	{
		triangle = t;
		offset = _offset;

		// Index 5 gives (1,1)·0.25 = (0.25, 0.25); the counter wraps after 16 and carries over
		// between Create calls.
		uv = 0.25f * new Vector2(uvIndex/4, uvIndex%4);
		uvIndex = (uvIndex+1) % 16;

		CheckH();
	}

	public void CheckH()
	{
		RaycastHit hit = new RaycastHit();
		if(Physics.SphereCast(offset + Vector3.up * 500f, 300f, -Vector3.up, out hit, 2000, AIPilot.groundLayerMask))
		{
			if(offset.y - hit.point.y < 350)
				offset.y = hit.point.y + 350;
		}
	}
}
