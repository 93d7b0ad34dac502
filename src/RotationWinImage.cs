/*
 * Spins this object around its local Z axis at speed degrees per second.
 */
using UnityEngine;

public class RotationWinImage : MonoBehaviour {

	public float speed;

	void Update () {
		transform.Rotate (Vector3.forward * Time.deltaTime * speed);
	}
}
