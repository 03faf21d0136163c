/*
 * Sets global physics gravity to 20 units/s² downward when it starts.
 */
using UnityEngine;

public class Gravity : MonoBehaviour {

	void Start () {
        Physics.gravity = new Vector3(0, -20, 0);
	}

	void Update () {
	}
}
