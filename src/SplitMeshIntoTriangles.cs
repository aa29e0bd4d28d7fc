using UnityEngine;

/// <summary>
/// Breaks its object apart: every triangle of the mesh becomes a loose piece thrown out from the
/// middle, and the whole mesh stops being drawn. The pieces fall away and vanish after 5 to 10
/// seconds; the object itself is left to its owner.
/// </summary>
public class SplitMeshIntoTriangles : MonoBehaviour
{
	public float explosionForce = 5f;
	public float explosionRadius = 30f;

	public void BreakMesh()
	{
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;
		Vector3 middle = meshRenderer.bounds.center;

		for (int i = 0; i < triangles.Length; i += 3)
		{
			Vector3 a = vertices[triangles[i]];
			Vector3 b = vertices[triangles[i + 1]];
			Vector3 c = vertices[triangles[i + 2]];
			// Each piece is centred on its own triangle, so it flies and spins about itself.
			Vector3 centre = (a + b + c) / 3f;

			Mesh piece = new Mesh();
			piece.vertices = new Vector3[] { a - centre, b - centre, c - centre };
			// Both windings, so the piece shows from either side as it tumbles.
			piece.triangles = new int[] { 0, 1, 2, 2, 1, 0 };
			piece.RecalculateNormals();

			GameObject go = new GameObject("Triangle " + (i / 3));
			go.transform.position = transform.TransformPoint(centre);
			go.transform.rotation = transform.rotation;
			go.transform.localScale = transform.lossyScale;
			go.AddComponent<MeshFilter>().mesh = piece;
			go.AddComponent<MeshRenderer>().sharedMaterial = meshRenderer.sharedMaterial;
			go.AddComponent<BoxCollider>();
			go.AddComponent<Rigidbody>().AddExplosionForce(explosionForce, middle, explosionRadius, 1f, ForceMode.Impulse);
			Destroy(go, 5f + Random.Range(0f, 5f));
		}
		meshRenderer.enabled = false;
	}
}
