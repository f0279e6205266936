/*
 * Shows an integer as a row of quads, one per digit, textured from a vertical strip of ten glyphs.
 * Start builds the mesh with every quad showing 0. Each Update eases displayedNumber toward the
 * target, taken from globalScore when set, and GenerateTexCoords rewrites only the UVs of the mesh
 * that Start created.
 */
using UnityEngine;

public class NumberRoller : MonoBehaviour {
	
	public int number = 0;
	public int digits = 1;
	public Material material;
	public GlobalScore globalScore;
	
	private float displayedNumber = 0;
	private Mesh mesh;
	
	void Start () {
		gameObject.AddComponent("MeshFilter");
		gameObject.AddComponent("MeshRenderer");
		if (material) {
			renderer.material = material;
		} else {
			renderer.material.color = Color.white;
		}
		
		mesh = gameObject.GetComponent<MeshFilter>().mesh;
		
		// Generate Vertices
		Vector3[] vertices =  new Vector3[4*digits];
		int[] indices = new int[6*digits];
		Vector2[] texCoords = new Vector2[4*digits];
		for (int i=0;i<digits;i++)
		{
			int v_index = i*4;
			int t_index = i*6;
			
			// Each quad is one unit wide and 1.625 tall, so digit i spans x from i to i+1.
			vertices[v_index]   = new Vector3(i, 0, 0);
			vertices[v_index+1] = new Vector3(i+1, 0, 0);
			vertices[v_index+2] = new Vector3(i, 1.625f, 0);
			vertices[v_index+3] = new Vector3(i+1, 1.625f, 0);
			
			// Two triangles per quad, wound 1-0-2 and 1-2-3.
			indices[t_index] = v_index+1;
			indices[t_index+1] = v_index;
			indices[t_index+2] = v_index+2;
			indices[t_index+3] = v_index+1;
			indices[t_index+4] = v_index+2;
			indices[t_index+5] = v_index+3;
			
			// Generate Tex Coords
			int n = 0;
			float n_f = n;
			
			float l = 0;
			float r = 1.0f;
			
			// Glyph n sits in the band with v from 0.9 - n/10 to 1 - n/10, so 0 is the top tenth
			// and 9 the bottom.
			float t = 1-(n_f/10.0f) - (1f/10f);
			float b = 1-(n_f/10.0f);
			
			
			
			texCoords[v_index]   = new Vector2(l, t);
			texCoords[v_index+1] = new Vector2(r, t);
			texCoords[v_index+2] = new Vector2(l, b);
			texCoords[v_index+3] = new Vector2(r, b);
			
		}
		
		mesh.vertices = vertices;
		mesh.uv = texCoords;
		mesh.triangles = indices;
		mesh.RecalculateNormals();
	}
	
	private int TenToThePowerOf(int p)
	{
		int v = 1;
		for (int i=0; i<p; i++) {
			v = v*10;
		}
		return v;
	}
	
	void Update () 
	{
		if (globalScore) {
			number = globalScore.Score;
		}
		
		if (number == displayedNumber) {
			return;
		}
		
		// Moves 4% of the remaining gap each frame, so from 0 toward 1000 the first frame gives
		// 40; within 10 it snaps to the target.
		displayedNumber = (displayedNumber * .96f) + (number * .04f);
		
		if (Mathf.Abs(number-displayedNumber) <= 10.0f) {
			displayedNumber = number;
		}
		
		
		GenerateTexCoords();
	}
	
	void GenerateTexCoords()
	{
		Vector2[] texCoords =  new Vector2[4*digits];
		
		int[] texDigits = new int[digits];
		for (int i=0; i<digits; i++) {
			texDigits[i] = 0;
		}
		
		int pow10 = 0;
		
		// Break down number into digits
		int temp = (int)Mathf.Abs(displayedNumber);
		// Peels off the leading digit each pass: 472 stores 4 at index 2, then 7 at 1, then 2 at
		// 0. Places beyond the quad count are dropped, and skipped places stay 0.
		while (temp > 0) {
			pow10 = 0;
			int n = temp;
			while (n >= 10) {
				n/=10;
				pow10++;
			}
			
			if (pow10 < digits) {
				texDigits[pow10] = n;
			}
			
			temp -= n*TenToThePowerOf(pow10);
		}
		
		for (int i=0;i<digits;i++)
		{
			int t_index = i*4;
			
			//Generate Tex Coords
			int n = texDigits[digits-1-i];
			float n_f = n;
			
			float l = 0;
			float r = 1.0f;
			
			float t = 1-(n_f/10.0f) - (1f/10f);
			float b = 1-(n_f/10.0f);
			
			
			
			texCoords[t_index]   = new Vector2(l, t);
			texCoords[t_index+1] = new Vector2(r, t);
			texCoords[t_index+2] = new Vector2(l, b);
			texCoords[t_index+3] = new Vector2(r, b);
			
		}
		
		
		mesh.uv = texCoords;
	}
	
}
