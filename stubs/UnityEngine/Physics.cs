// Part of the stand-in for the Unity engine: colliders, CharacterController, Physics and NavMesh over an empty level.
// The level's only ground is the flat plane y = 0: character controllers stand on it and the nav mesh covers it.
// Rays hit nothing.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class MeshCollider : Collider { }

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float height = 2f;
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2f;
		public float radius = 0.5f;
		public float slopeLimit = 45f;
		public float stepOffset = 0.3f;

		public bool isGrounded { get; private set; }

		// Moves the transform; a move that does not rise stops on the ground.
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = motion.y <= 0f && p.y <= 0f;
			if (isGrounded)
				p.y = 0f;
			transform.position = p;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Transform transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			return false;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => new RaycastHit[0];
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
	}

	public class NavMeshAgent : Behaviour { }

	public static class NavMesh
	{
		public const int AllAreas = -1;

		static readonly Vector3 nowhere = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);

		// The point on the ground below or above, if within maxDistance.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			bool near = Math.Abs(sourcePosition.y) <= maxDistance;
			hit = new NavMeshHit { position = near ? new Vector3(sourcePosition.x, 0f, sourcePosition.z) : nowhere };
			return near;
		}

		// The ground has no edges.
		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = nowhere };
			return false;
		}

		// On open ground the path is the straight line.
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			return true;
		}
	}
}
