// Stand-in of the Unity engine's physics queries (outside code; the stand-in world holds no colliders, so nothing is ever hit).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
	}

	public static class Physics
	{
		public static bool autoSyncTransforms = true;
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			return false;
		}
	}
}
