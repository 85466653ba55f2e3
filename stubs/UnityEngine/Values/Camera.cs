// Stand-in for UnityEngine.Camera: a holder for the field of view the code sets, plus Camera.main and the
// world-to-screen projection (perspective, full-screen viewport of Screen.width x Screen.height).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private float m_fieldOfView = 60f;

		/// <summary>Vertical field of view in degrees (Unity 3 name of fieldOfView).</summary>
		public float fov { get { return m_fieldOfView; } set { m_fieldOfView = value; } }

		/// <summary>
		/// The first enabled camera on an active scene object tagged "MainCamera", as Unity; when no camera is tagged
		/// (tags come from scenes, which the stand-in does not load) the first enabled one.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera l_first = null;
				foreach (GameObject l_object in Engine.SceneObjects)
				{
					if (l_object == null || !l_object.activeInHierarchy)
						continue;
					Camera l_camera = l_object.GetComponent<Camera>();
					if (l_camera == null || !l_camera.enabled)
						continue;
					if (l_object.CompareTag("MainCamera"))
						return l_camera;
					if (l_first == null)
						l_first = l_camera;
				}
				return l_first;
			}
		}

		/// <summary>
		/// Screen position of a world point: x and y in pixels from the bottom left, z the distance in front of the
		/// camera along its view direction (world units).
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 a_position)
		{
			Transform l_transform = transform;
			Vector3 l_local = Quaternion.Inverse(l_transform.rotation) * (a_position - l_transform.position);
			float l_width = Screen.width, l_height = Screen.height;
			float l_aspect = l_height > 0f ? l_width / l_height : 1f;
			float l_tan = (float)Math.Tan(m_fieldOfView * Mathf.Deg2Rad * 0.5f);
			if (l_local.z == 0f)
				return new Vector3(float.NaN, float.NaN, 0f);
			float l_ny = l_local.y / (l_local.z * l_tan);
			float l_nx = l_local.x / (l_local.z * l_tan * l_aspect);
			return new Vector3((l_nx + 1f) * 0.5f * l_width, (l_ny + 1f) * 0.5f * l_height, l_local.z);
		}
	}
}
