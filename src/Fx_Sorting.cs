using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each child mesh gets a render queue from the camera distance, so nearer parts draw later.
/// </summary>
public class Fx_Sorting : MonoBehaviour {
	
	private GameObject Cam;
	private MeshRenderer meshrender;
	private List<MatInfo> ListGobjs;

	// Use this for initialization
	void Start () {
		// Find All Childs
		Transform[] ChildList = transform.GetComponentsInChildren<Transform>();

		// Extact MainCamera
		Cam = Camera.main.transform.gameObject;

		// Material List
		ListGobjs = new List<MatInfo>();
		
		// Childs Loop
		foreach (Transform Tran in ChildList)
		{
			//target the mesh render compent
			meshrender = Tran.gameObject.GetComponent<MeshRenderer>();

			// MeshRender Check
			if(meshrender != null) {
				// A per-renderer material copy lets the render queue change without touching the
				// shared asset.
				MatInfo nodeinfo = new MatInfo();

				// Initialize Material RenderQueue
				nodeinfo.nQNum = meshrender.sharedMaterial.renderQueue - 3000;

				//set the attribute of it's material
				meshrender.sharedMaterial = (Material)GameObject.Instantiate(meshrender.sharedMaterial);
				nodeinfo.mat = meshrender.sharedMaterial;

				// Camera Point Write
				nodeinfo.tran = transform;

				// Store All Material Info
				ListGobjs.Add(nodeinfo);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		// ListGobjs Material Num
		for(int i=0; i<ListGobjs.Count ; i++){

			// Distance From Camera To Object
			Vector3 from = Cam.transform.position;
			// All entries store this object's transform, so children share one distance.
			float dist = Vector3.Distance(from, ListGobjs[i].tran.position);

			// 0.5f Distance Change To Array Integer 
			int Num = (int) (dist/0.5f);

			// Over Array Num To Array Max Num
			if(Num >= 89) Num = 89;
			// At 10 units away, Num is 20, and 3900 - 200 gives 3700; the cap keeps the lowest at
			// 3010, plus each material's offset.
			Num = 3900 - (Num * 10);
			ListGobjs [i].mat.renderQueue = Num + ListGobjs[i].nQNum;
		}
	}
}
