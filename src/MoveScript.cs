/*
 * Moves the object up or down 0.1 units each physics step while an input is held.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour {

	public KeyCode up;
	public KeyCode down;

	void FixedUpdate() {
		if(Input.GetKey(up) || Input.GetKey(KeyCode.JoystickButton3) || Input.GetAxis("Vertical") > 0) transform.Translate(new Vector2(0, 0.1f));
		// Opposite inputs held together cancel out.
		if(Input.GetKey(down) || Input.GetKey(KeyCode.JoystickButton0) || Input.GetAxis("Vertical") < 0) transform.Translate(new Vector2(0, -0.1f));

	}

}
