/*
 * Animates the mesh as waves: the first frame's vertices are cached as the rest shape, then each
 * frame sets every vertex's y to its rest y plus scale times a sine of time plus its coordinates.
 */
using UnityEngine;

public class WavesGenerator : MonoBehaviour {

    private Vector3[] baseHeight;
    private float scale = 10.0f;
    private float speed = 1.0f;

    private void Update()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;

        if (baseHeight == null)
        {
            baseHeight = mesh.vertices;
        }

        Vector3[] vertices = new Vector3[baseHeight.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 vertex = baseHeight[i];
            vertex.y += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scale;
            vertices[i] = vertex;
        }
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
    }
}
