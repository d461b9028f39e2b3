// Stand-in for the Unity engine, not Unity itself: the components and assets that the scripts use.
// Physics is one plain step per frame, without gravity or collision detection.
using System;

namespace UnityEngine;

public enum Space { World, Self }

public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

public class Transform : Component {
	/// <summary>Set by the host only: a child keeps its place and turn relative to its parent.</summary>
	public Transform parent;
	Vector3 localPosition;
	Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
	
	public Vector3 position {
		get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
		set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
	}
	
	public Quaternion rotation {
		get { return parent == null ? localRotation : parent.rotation * localRotation; }
		set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
	}
	
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
	
	public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) {
		Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
		rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
	}
	
	/// <summary>Turns +Z toward the point, keeping +Y up.</summary>
	public void LookAt(Vector3 worldPosition) {
		Vector3 d = worldPosition - position;
		float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z));
		rotation = Quaternion.Euler(pitch * Quaternion.Rad2Deg, MathF.Atan2(d.x, d.z) * Quaternion.Rad2Deg, 0);
	}
	
	public Vector3 TransformDirection(Vector3 direction) {
		return rotation * direction;
	}
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public float mass = 1;
	public CollisionDetectionMode collisionDetectionMode;
	Vector3 force;
	
	public void AddForce(Vector3 force) {
		this.force += force;
	}
	
	internal void Step() {
		velocity += force / mass * Time.deltaTime;
		transform.position += velocity * Time.deltaTime;
		force = Vector3.zero;
	}
}

public class FixedJoint : Component {
	public Rigidbody connectedBody;
}

public class Collider : Component {
}

public class Collision {
	public ContactPoint[] contacts;
	
	internal Collision(Collider other) {
		contacts = new ContactPoint[] { new ContactPoint { otherCollider = other } };
	}
}

public struct ContactPoint {
	public Collider otherCollider;
}

public class AudioSource : Component {
	public void PlayOneShot(AudioClip clip) {
		Console.WriteLine("sound " + clip.name);
	}
}

public class AudioClip : Object {
}

public class Renderer : Component {
	public Material material;
	public bool isVisible { get { return Engine.scene.Contains(gameObject); } }
}

public class Material : Object {
}

public class Camera : Component {
	/// <summary>A plain top-down view: world x and z about the camera, centred on the screen.</summary>
	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 c = transform.position;
		return new Vector3(Screen.width / 2 + position.x - c.x, Screen.height / 2 + position.z - c.z, c.y - position.y);
	}
}

public class Texture : Object {
	public int width;
}

public class Font : Object {
}
