// Stand-in for the VacuumShaders CurvedWorld kit: the controller's bend settings and TransformPoint, which bends a point as the kit's shaders bend the world, and the camera's EagleEye field of view.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
	// The run passes 2: the world bends with the distance from the pivot along x and z.
	public enum BEND_TYPE { Runner = 2 }

	public class CurvedWorld_Controller : MonoBehaviour
	{
		// The controller in the scene: the last one awoken.
		public static CurvedWorld_Controller get { get; private set; }

		// Bend with the distance along z (a run along z) and along x (a run along x); negative bends down.
		public float _V_CW_Bend_X;

		public float _V_CW_Bend_Z;

		// Distance from the pivot, along x and along z, that stays flat.
		public float _V_CW_Bias_X;

		public float _V_CW_Bias_Z;

		void Awake()
		{
			get = this;
		}

		void OnDestroy()
		{
			if (get == (object)this)
				get = null;
		}

		public Vector3 GetBend()
		{
			return new Vector3(_V_CW_Bend_X, 0f, _V_CW_Bend_Z);
		}

		public Vector3 GetBias()
		{
			return new Vector3(_V_CW_Bias_X, 0f, _V_CW_Bias_Z);
		}

		// Lowers (or raises) the point by the bend times the square of its distance from the pivot past the bias, per 1000 units.
		public static Vector3 TransformPoint(Vector3 point, BEND_TYPE type, Vector3 bend, Vector3 bias, Vector3 pivot)
		{
			if (type != BEND_TYPE.Runner)
				return point;
			float x = Mathf.Max(0f, Mathf.Abs(point.x - pivot.x) - bias.x);
			float z = Mathf.Max(0f, Mathf.Abs(point.z - pivot.z) - bias.z);
			point.y += (bend.x * z * z + bend.z * x * x) * 0.001f;
			return point;
		}
	}

	// On the camera: the field of view that the bent world is drawn with.
	public class CurvedWorld_EagleEye : MonoBehaviour
	{
		public float fieldOfView = 60f;
	}
}
