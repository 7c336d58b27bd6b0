// Stand-in for the Unity 4 engine (UnityEngine): rigid bodies, box colliders and ray casts. Boxes are
// axis-aligned, in world units; rotation and scale are ignored. Inertia is one about every axis.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Stands in for Unity physics: Simulate steps each live rigid body, and each step applies the
	/// forces and impulses collected since the last step, adds gravity and drag, moves the body and
	/// then tests its box against enabled colliders on other game objects.
	/// </summary>
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component {
		public float mass = 1;
		public float drag = 0;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		Vector3 acceleration, velocityChange, angularAcceleration, angularVelocityChange;
		List<Collider> overlaps = new List<Collider>();

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			Collect(force, mode, mass, ref acceleration, ref velocityChange);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			AddForce(transform.rotation * force, mode);
		}

		public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) {
			Collect(transform.rotation * new Vector3(x, y, z), mode, 1, ref angularAcceleration, ref angularVelocityChange);
		}

		static void Collect(Vector3 amount, ForceMode mode, float mass, ref Vector3 perSecond, ref Vector3 now) {
			if (mode == ForceMode.Force) {
				perSecond += amount / mass;
			} else if (mode == ForceMode.Acceleration) {
				perSecond += amount;
			} else if (mode == ForceMode.Impulse) {
				now += amount / mass;
			} else {
				now += amount;
			}
		}

		// Applies what was collected, then gravity and drag; moves and turns the body and meets what it touches.
		internal void Step(float dt) {
			if (!isKinematic) {
				velocity += acceleration * dt + velocityChange;
				angularVelocity += angularAcceleration * dt + angularVelocityChange;
				if (useGravity) {
					velocity += Physics.gravity * dt;
				}
				velocity *= Mathf.Clamp(1 - drag * dt, 0, 1);
				angularVelocity *= Mathf.Clamp(1 - angularDrag * dt, 0, 1);
				transform.position += velocity * dt;
				float turn = angularVelocity.magnitude * dt * 180 / Mathf.PI;
				if (turn > 0) {
					transform.rotation = Quaternion.AngleAxis(turn, angularVelocity) * transform.rotation;
				}
				Collide();
			}
			acceleration = velocityChange = angularAcceleration = angularVelocityChange = Vector3.zero;
		}

		void Collide() {
			Collider own = collider;
			if (own == null || !own.enabled) {
				return;
			}
			List<Collider> now = new List<Collider>();
			foreach (Collider other in Physics.Colliders()) {
				Bounds ownBox = own.bounds, otherBox = other.bounds;
				if (other.gameObject == gameObject || !ownBox.Intersects(otherBox)) {
					continue;
				}
				now.Add(other);
				bool began = !overlaps.Contains(other);
				if (own.isTrigger || other.isTrigger) {
					if (began) {
						gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
					}
				} else {
					if (began) {
						gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
					}
					PushOut(ownBox, otherBox);
				}
			}
			// Only trigger exits are sent here; Unity also sends OnCollisionExit, and
			// OnTriggerStay and OnCollisionStay on every step.
			foreach (Collider old in overlaps) {
				if (!now.Contains(old) && (own.isTrigger || old.isTrigger)) {
					gameObject.SendMessage("OnTriggerExit", old, SendMessageOptions.DontRequireReceiver);
				}
			}
			overlaps = now;
		}

		// Out along the axis of least depth; the velocity along that axis stops.
		void PushOut(Bounds own, Bounds other) {
			int axis = 0;
			float least = float.MaxValue, push = 0;
			for (int i = 0; i < 3; i++) {
				float up = other.max[i] - own.min[i], down = own.max[i] - other.min[i];
				if (Math.Min(up, down) < least) {
					least = Math.Min(up, down);
					axis = i;
					push = up < down ? up : -down;
				}
			}
			Vector3 offset = Vector3.zero;
			offset[axis] = push;
			transform.position += offset;
			Vector3 stopped = velocity;
			stopped[axis] = 0;
			velocity = stopped;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public virtual Bounds bounds {
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get { return new Bounds(transform.position + center, size); }
		}
	}

	/// <summary>
	/// Empty here; Unity's Collision carries the other collider, the contact points and the
	/// relative velocity.
	/// </summary>
	public class Collision {
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;

		public Transform transform {
			get { return collider != null ? collider.transform : null; }
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity) {
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance);
		}

		// The nearest enabled collider that the ray enters, triggers included; a box that holds the origin is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider collider in Colliders()) {
				float distance;
				if (Enters(collider.bounds, ray, out distance) && distance <= maxDistance && (!found || distance < hitInfo.distance)) {
					found = true;
					hitInfo.collider = collider;
					hitInfo.distance = distance;
					hitInfo.point = ray.origin + ray.direction * distance;
				}
			}
			return found;
		}

		static bool Enters(Bounds box, Ray ray, out float distance) {
			Vector3 min = box.min, max = box.max;
			float near = 0, far = float.PositiveInfinity;
			bool inside = true;
			for (int i = 0; i < 3; i++) {
				float origin = ray.origin[i], direction = ray.direction[i];
				bool outside = origin < min[i] || origin > max[i];
				inside = inside && !outside;
				if (Math.Abs(direction) < 1e-8f) {
					if (outside) {
						far = -1;
					}
					continue;
				}
				float t1 = (min[i] - origin) / direction, t2 = (max[i] - origin) / direction;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return !inside && near <= far;
		}

		internal static List<Collider> Colliders() {
			List<Collider> all = new List<Collider>();
			foreach (GameObject gameObject in Engine.Live()) {
				foreach (Component component in gameObject.components) {
					Collider collider = component as Collider;
					if (collider != null && collider.enabled) {
						all.Add(collider);
					}
				}
			}
			return all;
		}

		internal static void Simulate() {
			foreach (GameObject gameObject in Engine.Live()) {
				Rigidbody body = gameObject.rigidbody;
				if (body != null) {
					// Steps with the frame's deltaTime; Unity steps physics in fixed steps of
					// Time.fixedDeltaTime.
					body.Step(Time.deltaTime);
				}
			}
		}
	}
}
