// Stand-in for the Unity engine: a view into the scene; it maps between world, viewport and screen points.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (Object o in EngineLoop.FindAll(typeof(Camera), false))
				{
					Camera c = (Camera)o;
					if (c.gameObject.CompareTag("MainCamera"))
						return c;
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in EngineLoop.FindAll(typeof(Camera), false))
					list.Add((Camera)o);
				return list.ToArray();
			}
		}

		public bool orthographic { get; set; } = true;

		public float orthographicSize { get; set; } = 1f;

		public float fieldOfView { get; set; } = 60f;

		public float nearClipPlane { get; set; } = 0.3f;

		public float farClipPlane { get; set; } = 1000f;

		public float depth { get; set; }

		public int cullingMask { get; set; } = -1;

		public Color backgroundColor { get; set; } = Color.black;

		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public float aspect
		{
			get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
		}

		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(Screen.width == 0 ? 0f : position.x / Screen.width, Screen.height == 0 ? 0f : position.y / Screen.height, position.z);
		}

		// An orthographic view centred on the camera, orthographicSize high each way.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			// orthographic, fieldOfView and rect are not used in this stub, unlike Unity, which
			// projects in perspective when orthographic is false and maps into the camera's rect.
			Vector3 local = transform.InverseTransformPoint(position);
			float h = orthographicSize <= 0f ? 1f : orthographicSize;
			return new Vector3(0.5f + local.x / (2f * h * aspect), 0.5f + local.y / (2f * h), local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = orthographicSize <= 0f ? 1f : orthographicSize;
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.TransformPoint(local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which draws the camera's view.
		/// </summary>
		public void Render()
		{
		}
	}
}
