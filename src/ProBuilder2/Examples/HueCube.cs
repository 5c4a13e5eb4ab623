using System;
using ProBuilder2.Common;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ProBuilder2.Examples
{
	public class HueCube : MonoBehaviour
	{
		pb_Object pb;

		void Start(){
			// Instantiate a new shape:
			pb = pb_ShapeGenerator.CubeGenerator(Vector3.one);

			// number of unique vertices in the mesh
			int c = pb.sharedIndices.Length;

			// our target colors;
			Color[] hues = new Color[c];

			// Hues are spaced evenly round the wheel and stay below 360; with c = 8 they are 0,
			// 45, 90, ..., 315.
			for(int i = 0; i < c; i++)
				hues[i] = HSVtoRGB((float)i / c * 360f, 1f, 1f);

			Color[] colors = pb.colors;

			// iterate the shared array, which returns indices of vertices
			// that are sharing values.
			for(int i = 0; i < pb.sharedIndices.Length; i++)
			{
				// assign color to each of the shared vertices/colors
				foreach(int v in pb.sharedIndices[i].array)
					colors[v] = hues[i];
			}

			// apply colors
			pb.SetColors(colors);

			// because we bypass normal mesh updating, call Refresh to rebuild UV's,
			// collisions, normals, etc.
			pb.Refresh();
		}

		/**
		 *	Convert hue to RGB value (h ∈ [0,360), s,v ∈ [0,1])
		 */
		static Color HSVtoRGB(float h, float s, float v)
		{
			// With zero saturation every channel equals v, giving grey.
			if(s == 0)
				return new Color(v, v, v, 1f);

			h /= 60f;
			
			float r, g, b;
			// i is the 60° sector, 0 to 5, and f is the position within it; h = 90 gives 1.5, so i
			// = 1 and f = 0.5.
			int i = (int)Mathf.Floor(h);
			float f = h - i;
			float p = v * (1f-s);
			float q = v * (1f-s*f);
			float t = v * (1f-s*(1f-f));
			
			switch(i) {
				case 0:	r = v; g = t; b = p;			break;
				case 1:	r = q; g = v; b = p; 			break;
				case 2:	r = p; g = v; b = t; 			break;
				case 3:	r = p; g = q; b = v; 			break;
				case 4: r = t; g = p; b = v;			break;
				default:r = v; g = p; b = q;			break;
			}
			
			return new Color(r, g, b, 1f);
		}
	}
}
