using UnityEngine;

public class Billboard : MonoBehaviour {

	private Camera camera;

	void Awake() {
		camera = Camera.main;
	}

	// Update is called once per frame
	void Update () {
		// Points the object's forward axis at the main camera every frame.
		transform.LookAt(Camera.main.transform.position);
	}
}
