/*
 * Builds an outline mesh for each object in g with MeshProcessor.processForOutlineMesh. It places
 * the mesh in a new object that copies the source's transform and renders it with mat.
 */
using UnityEngine;


public class Demonstration_MeshProcessing : MonoBehaviour
{

	public GameObject[] g;
	public Material mat;

	void Start()
	{


		foreach (GameObject current in g)
		{
			Mesh msh = current.GetComponent<MeshFilter>().mesh;



			Mesh m = MeshProcessor.processForOutlineMesh(msh);

			GameObject go = new GameObject();
			go.transform.position = current.transform.position;
			go.transform.rotation = current.transform.rotation;
			go.transform.localScale = current.transform.localScale;
			go.name = current.name + " processed outline";
			go.AddComponent<MeshFilter>().mesh = m;
			go.AddComponent<MeshRenderer>().material = mat;

			// Dividing by the x scale keeps the width near 0.05 in world units for uniformly
			// scaled objects. For example, a scale of 2 gives 0.025.
			go.GetComponent<MeshRenderer>().material.SetFloat("_Width", 0.05f / current.transform.localScale.x);
		}

	}
}
