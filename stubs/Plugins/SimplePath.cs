// Stand-in for SimplePath, in the game team's modified copy: no path planning, an agent steers straight
// at its target. SteeringAgentComponent moves its object toward the target that Interaction_Chase (the chased object,
// every frame) or Interaction_Wander (random points around its start) give it; PathAgentComponent cancels it;
// PathManagerComponent's terrain is a box (m_size on x/z, from its object's position).
using UnityEngine;

namespace SimpleAI.Navigation {
	public interface IPathTerrain {
		bool IsInBounds(Vector3 pos);
	}
}

public class PathManagerComponent : MonoBehaviour {
	private class BoxTerrain : SimpleAI.Navigation.IPathTerrain {
		public PathManagerComponent owner;

		public bool IsInBounds(Vector3 pos) {
			Vector3 origin = owner.transform.position;
			return pos.x >= origin.x && pos.x <= origin.x + owner.m_size.x && pos.z >= origin.z && pos.z <= origin.z + owner.m_size.y;
		}
	}

	public Vector2 m_size = new Vector2(500, 500);
	private BoxTerrain terrain;

	public SimpleAI.Navigation.IPathTerrain PathTerrain {
		get {
			if (terrain == null) {
				terrain = new BoxTerrain();
				terrain.owner = this;
			}
			return terrain;
		}
	}
}

public class SteeringAgentComponent : MonoBehaviour {
	public float m_arrivalDistance = 1;
	public float m_maxSpeed = 5;
	// On foot the object is moved; otherwise (on a spinner) its rigidbody, if any, is given the velocity.
	public bool m_isOnFoot;
	// Keep going through the target instead of stopping on arrival.
	public bool m_overrideArrived;

	private bool hasTarget;
	private Vector3 target;

	internal bool isMoving { get { return hasTarget; } }

	internal void SteerTo(Vector3 position) {
		target = position;
		hasTarget = true;
	}

	internal void StopSteering() {
		hasTarget = false;
	}

	protected void Update() {
		if (!hasTarget) {
			return;
		}
		Vector3 d = target - transform.position;
		d.y = 0;
		float distance = d.magnitude;
		if (distance <= m_arrivalDistance && !m_overrideArrived) {
			hasTarget = false;
			return;
		}
		if (distance < 0.001f) {
			return;
		}
		d = d * (1 / distance);
		transform.rotation = Quaternion.LookRotation(d, Vector3.up);
		if (!m_isOnFoot && rigidbody != null) {
			Vector3 v = d * m_maxSpeed;
			v.y = rigidbody.velocity.y;
			rigidbody.velocity = v;
		} else {
			transform.position = transform.position + d * System.Math.Min(m_maxSpeed * Time.deltaTime, distance);
		}
	}
}

public class PathAgentComponent : MonoBehaviour {
	public void CancelActiveRequest() {
		SteeringAgentComponent steering = GetComponent<SteeringAgentComponent>();
		if (steering != null) {
			steering.StopSteering();
		}
	}
}

public class Interaction_Chase : MonoBehaviour {
	public GameObject m_chaseObject;

	protected void Update() {
		ResetRequest();
	}

	// Steers again toward where the chased object is now.
	public void ResetRequest() {
		SteeringAgentComponent steering = GetComponent<SteeringAgentComponent>();
		if (m_chaseObject != null && steering != null) {
			steering.SteerTo(m_chaseObject.transform.position);
		}
	}
}

public class Interaction_Wander : MonoBehaviour {
	public float m_wanderRadius = 10;

	private bool homeSet;
	private Vector3 home;

	protected void Update() {
		SteeringAgentComponent steering = GetComponent<SteeringAgentComponent>();
		if (steering != null && !steering.isMoving) {
			ResetWandering();
		}
	}

	// Heads for a new random point around where the object started.
	public void ResetWandering() {
		if (!homeSet) {
			home = transform.position;
			homeSet = true;
		}
		SteeringAgentComponent steering = GetComponent<SteeringAgentComponent>();
		if (steering != null) {
			steering.SteerTo(home + new Vector3(Random.Range(-m_wanderRadius, m_wanderRadius), 0, Random.Range(-m_wanderRadius, m_wanderRadius)));
		}
	}
}
