// Stand-in for the Unity engine (UnityEngine.Camera): main camera lookup, projection and view matrices, screen/viewport/world conversions. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2
	}

	/// <summary>
	/// Nothing is rendered here; the camera only answers its matrix and point-conversion queries.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> s_Cameras = new List<Camera>();
		internal static Camera s_Current;

		public bool orthographic = false;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth = 0f;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		float m_Aspect = -1f;
		bool m_CustomProjection;
		Matrix4x4 m_Projection;

		internal override void OnEngineCreated() { s_Cameras.Add(this); }

		internal static void ResetState()
		{
			s_Cameras.Clear();
			s_Current = null;
		}

		// The first enabled Camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in s_Cameras)
					if (EngineLoop.Receives(c) && c.m_GameObject.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				s_Cameras.RemoveAll(c => c.m_Destroyed);
				List<Camera> list = new List<Camera>();
				foreach (Camera c in s_Cameras) if (EngineLoop.Receives(c)) list.Add(c);
				return list.ToArray();
			}
		}

		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (float)pixelWidth / Math.Max(1, pixelHeight); }
			set { m_Aspect = value; }
		}

		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_CustomProjection) return m_Projection;
				if (orthographic)
				{
					float w = orthographicSize * aspect;
					return Matrix4x4.Ortho(-w, w, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
				}
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
			set
			{
				m_Projection = value;
				m_CustomProjection = true;
			}
		}

		public void ResetProjectionMatrix() { m_CustomProjection = false; }

		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Transform t = transform;
				Matrix4x4 camToWorld = Matrix4x4.TRS(t.position, t.rotation, Vector3.one);
				return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * camToWorld.inverse;
			}
		}

		// position.z is the distance in front of the camera, as Unity
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Matrix4x4 proj = projectionMatrix;
			Vector4 depthClip = proj * new Vector4(0f, 0f, -position.z, 1f);
			float ndcZ = depthClip.w == 0f ? depthClip.z : depthClip.z / depthClip.w;
			Vector4 ndc = new Vector4(position.x * 2f - 1f, position.y * 2f - 1f, ndcZ, 1f);
			Matrix4x4 inv = (proj * worldToCameraMatrix).inverse;
			Vector4 world = inv * ndc;
			float w = world.w == 0f ? 1f : world.w;
			return new Vector3(world.x / w, world.y / w, world.z / w);
		}
	}
}
