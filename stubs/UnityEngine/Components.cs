// Stand-in for the Unity 4 engine (UnityEngine): the camera and the components and assets that only hold
// data here. Nothing is drawn or played.
namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;

		// The first active camera on an object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && camera.enabled) {
						return camera;
					}
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float halfHeight = (float)System.Math.Tan(fieldOfView * Mathf.PI / 360);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 view = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, 1);
			// The ray starts at the camera's position, unlike Unity, where it starts on the near
			// clip plane.
			return new Ray(transform.position, transform.rotation * view);
		}
	}

	public class Texture : Object {
	}

	public class TextAsset : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class TrailRenderer : Renderer {
	}

	public enum TextAnchor { LowerLeft, UpperRight }

	public enum FontStyle { Normal }

	public class GUIText : Behaviour {
		public string text = string.Empty;
		public Color color = Color.white;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public Material material = new Material();
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;

		// The position in screen fractions, times the screen size, plus pixelInset.
		public Rect GetScreenRect() {
			Vector3 at = transform.position;
			return new Rect(at.x * Screen.width + pixelInset.x, at.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class Terrain : Component {
		public float detailObjectDistance = 80;
		public float heightmapPixelError = 5;
		public float treeDistance = 5000;
		public bool castShadows = true;
	}

	public class AudioSource : Behaviour {
		float level = 1;
		public float pitch = 1;

		public float volume {
			get { return level; }
			set { level = Mathf.Clamp(value, 0, 1); }
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Mesh : Object {
		Vector3[] points = new Vector3[0];
		public Bounds bounds;

		public Vector3[] vertices {
			get { return (Vector3[])points.Clone(); }
			set {
				points = (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public void RecalculateBounds() {
			if (points.Length == 0) {
				return;
			}
			Vector3 min = points[0], max = points[0];
			foreach (Vector3 point in points) {
				for (int i = 0; i < 3; i++) {
					min[i] = System.Math.Min(min[i], point[i]);
					max[i] = System.Math.Max(max[i], point[i]);
				}
			}
			bounds = new Bounds((min + max) / 2, max - min);
		}
	}
}
