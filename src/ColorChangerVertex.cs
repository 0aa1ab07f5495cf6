/*
 * Each frame colours every mesh vertex on its own. It uses the same three sine waves, shifted per
 * vertex by that vertex's distance from the mesh's local origin, so bands of colour spread
 * outward.
 */
using UnityEngine;

public class ColorChangerVertex : MonoBehaviour {

	Mesh mesh;
	Color[] meshColors;


	void Start () 
	{
		mesh = GetComponent<MeshFilter>().mesh;
		meshColors = new Color[mesh.vertices.Length];
	}

	void Update ()
	{
		for(int i = 0; i < meshColors.Length; i++) 
		{
			// Vertices equally far from the local origin always get the same colour.
			float offset = mesh.vertices[i].magnitude;
			float r = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + offset));
			float g = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad*0.45f + offset));
			float b = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad*1.2f + offset));

			Color meshColor = new Color(r, g, b);
			meshColors[i] = meshColor;
			
		}

		mesh.colors = meshColors;
	}
}
