/*
 * Each frame paints every vertex of this object's mesh one colour whose red, green and blue
 * channels are absolute sines of level time at different rates.
 */
using UnityEngine;

public class ColorChanger : MonoBehaviour 
{

	Mesh mesh;
	Color[] meshColors;


	void Start () 
	{
		mesh = GetComponent<MeshFilter>().mesh;
		meshColors = new Color[mesh.vertices.Length];
	}

	void Update ()
	{
		// Distance from the world origin divided by three shifts the phase. An object 3 units out
		// runs one radian ahead of one at the origin.
		float offset = transform.position.magnitude/3f;
		float r = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad + offset));
		float g = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad*0.45f + offset));
		float b = Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad*1.2f + offset));

		Color meshColor = new Color(r,g,b);

		for (int i = 0; i < meshColors.Length; i++) 
		{
			meshColors[i] = meshColor;
		}

		mesh.colors = meshColors;
		
	}
}
