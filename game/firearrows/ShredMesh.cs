/*
 * Breaks this object's mesh into one falling GameObject per triangle and then removes the object.
 * BlowMeUp starts SplitMesh. SplitMesh copies each triangle's vertices, normals and UVs into its
 * own mesh and gives it the submesh's material. Each piece also gets a BoxCollider and a Rigidbody
 * pushed by a small explosion at the object's position. The original renderer is hidden at once,
 * and the object is destroyed 0.8 seconds later.
 */
using UnityEngine;
using System.Collections;

namespace firearrows
{
    public class ShredMesh : MonoBehaviour
    {
        IEnumerator SplitMesh()
        {
            MeshFilter MF = GetComponent<MeshFilter>();
            MeshRenderer MR = GetComponent<MeshRenderer>();

            Mesh M = MF.mesh;
            Vector3[] verts = M.vertices;
            Vector3[] normals = M.normals;
            Vector2[] uvs = M.uv;

            for (int submesh = 0; submesh < M.subMeshCount; submesh++)
            {
                int[] indices = M.GetTriangles(submesh);

                // Each group of three indices is one triangle, so a submesh with 12 indices gives
                // pieces "Triangle 0" to "Triangle 3"; the numbering restarts for each submesh.
                for (int i = 0; i < indices.Length; i += 3)
                {
                    Vector3[] newVerts = new Vector3[3];
                    Vector3[] newNormals = new Vector3[3];
                    Vector2[] newUvs = new Vector2[3];

                    for (int n = 0; n < 3; n++)
                    {
                        // normals and uv are read with the same index as vertices, so the mesh
                        // must have one of each for every vertex.
                        int index = indices[i + n];
                        newVerts[n] = verts[index];
                        newUvs[n] = uvs[index];
                        newNormals[n] = normals[index];
                    }

                    Mesh mesh = new Mesh();
                    mesh.vertices = newVerts;
                    mesh.normals = newNormals;
                    mesh.uv = newUvs;
                    

                    // The triangle is listed in both windings so that it is drawn from both sides.
                    mesh.triangles = new int[] { 0, 1, 2, 2, 1, 0 };

                    GameObject GO = new GameObject("Triangle " + (i / 3));
                    GO.transform.position = transform.position;
                    GO.transform.rotation = transform.rotation;
                    GO.AddComponent<MeshRenderer>().material = MR.materials[submesh];
                    GO.AddComponent<MeshFilter>().mesh = mesh;
                    GO.AddComponent<BoxCollider>();
                    GO.AddComponent<Rigidbody>().AddExplosionForce(1.0f, transform.position, 0.3f);

                    // Pieces disappear at random times up to five seconds; each piece's mesh is
                    // destroyed at five seconds.
                    Destroy(GO, Random.Range(0.0f, 5.0f));
                    Destroy(mesh, 5.0f);
                }
            }
            MR.enabled = false;
           
            yield return new WaitForSeconds(.8f);
            Destroy(gameObject);
        }

        

        public void BlowMeUp()
        {
            StartCoroutine(SplitMesh());
        }


    }
}
