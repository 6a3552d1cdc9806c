/*
 * Applies torque to this object's Rigidbody while arrow keys are held: LeftArrow about Y, UpArrow
 * about X.
 */
using UnityEngine;

public class TorqueTest : MonoBehaviour {

	private Rigidbody rigidbody;

	public float torque = 5000f;

	void Start() {
		rigidbody = GetComponent<Rigidbody>();

	}
	
	void FixedUpdate() {
		if (Input.GetKey(KeyCode.LeftArrow)) {
			rigidbody.AddTorque(0f, torque, 0f);
		}
		
		if (Input.GetKey(KeyCode.UpArrow)) {
			rigidbody.AddTorque(torque, 0f, 0f);
		}
	}
}
