// Plain stand-in for ProBuilder's ProBuilder2.Common (outside code that can't be had here): a
// cube generator and the vertex colours that HueCube sets. Not ProBuilder's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ProBuilder2.Common
{
    public class pb_IntArray
    {
        public int[] array;
    }

    public class pb_Object : MonoBehaviour
    {
        public Vector3[] vertices;
        /// <summary>The vertices grouped by the corner that they share.</summary>
        public pb_IntArray[] sharedIndices;
        public Color[] colors;

        public void SetColors(Color[] values) { colors = (Color[])values.Clone(); }

        /// <summary>Rebuilds the mesh; the stand-in draws nothing, so there is nothing to rebuild.</summary>
        public void Refresh() { }
    }

    public static class pb_ShapeGenerator
    {
        /// <summary>A cube of size on a new GameObject: 6 faces of 4 vertices each.</summary>
        public static pb_Object CubeGenerator(Vector3 size)
        {
            List<Vector3> vertices = new List<Vector3>();
            for (int axis = 0; axis < 3; axis++)
                for (int side = -1; side <= 1; side += 2)
                    foreach ((int a, int b) in new[] { (-1, -1), (1, -1), (1, 1), (-1, 1) })
                    {
                        float[] p = new float[3];
                        p[axis] = side;
                        p[(axis + 1) % 3] = a;
                        p[(axis + 2) % 3] = b;
                        vertices.Add(new Vector3(p[0] * size.x, p[1] * size.y, p[2] * size.z) * 0.5f);
                    }
            pb_Object pb = new GameObject("Cube").AddComponent<pb_Object>();
            pb.vertices = vertices.ToArray();
            pb.sharedIndices = Enumerable.Range(0, vertices.Count).GroupBy(i => vertices[i]).Select(g => new pb_IntArray { array = g.ToArray() }).ToArray();
            pb.colors = Enumerable.Repeat(Color.white, vertices.Count).ToArray();
            return pb;
        }
    }
}
