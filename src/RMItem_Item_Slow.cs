/*
 * Marks itself as an Item and, at start, draws a flat green square under itself. It builds a child
 * object with a generated quad, an additive mobile particle shader and a 1x1 green texture.
 */
using UnityEngine;

public class RMItem_Item_Slow : RMItem {
	// Use this for initialization
	public override void Start () {
		base.Start();
		_Type = RMItem.EType.Item;

		// The child is placed at the item's origin, so the square is centred on it.
		GameObject _area = new GameObject("Plane");
		_area.transform.parent = this.transform;
		_area.transform.localPosition = Vector3.zero;
		MeshFilter filter;
		filter = (MeshFilter) _area.AddComponent (typeof(MeshFilter));
		// The arguments are half-extents, so 10 by 10 gives a 20 by 20 square.
		filter.mesh = CreateMesh(10.0f, 10.0f);
		
		MeshRenderer renderer;
		renderer = _area.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
		renderer.material.shader = Shader.Find ("Mobile/Particles/Additive");
		// A single-pixel texture gives every UV the same colour, so the square is solid green.
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel(0, 0, Color.green);	
		texture.Apply();
		renderer.material.mainTexture = texture;
		renderer.material.color = Color.green;
	}
	
	void createSplineMesh () {
	}

	/// <summary>
	/// Builds a quad in the local XY plane, from -width to width and -height to height, slightly
	/// offset on z. It is made of two triangles that share vertices 0 and 2.
	/// </summary>
	Mesh CreateMesh(float width, float height)
	{
		Mesh m = new Mesh();
		m.name = "ScriptedMesh";
		m.vertices = new Vector3[] {
			new Vector3(-width, -height, 0.01f),
			new Vector3(width, -height, 0.01f),
			new Vector3(width, height, 0.01f),
			new Vector3(-width, height, 0.01f)
		};
		m.uv = new Vector2[] {
			new Vector2 (0, 0),
			new Vector2 (0, 1),
			new Vector2(1, 1),
			new Vector2 (1, 0)
		};
		m.triangles = new int[] { 0, 1, 2, 0, 2, 3};
		m.RecalculateNormals();

		return m;
	}

	public override void Update () {
	}
}
