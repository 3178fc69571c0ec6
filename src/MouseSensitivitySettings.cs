/*
 * Applies the saved "sensitivity" value, 3.5 when unset, to both look axes of this object's
 * vp_FPInput, then refreshes its default state.
 */
using UnityEngine;

public class MouseSensitivitySettings : MonoBehaviour {

	private float mouseSensitivity;
	private vp_FPInput playerInput;
	// Use this for initialization
	void Start () {
		this.mouseSensitivity = PlayerPrefs.GetFloat("sensitivity",3.5f);
		this.playerInput = GetComponent<vp_FPInput>();
		this.playerInput.MouseLookSensitivity.Set(this.mouseSensitivity,this.mouseSensitivity);
		this.playerInput.RefreshDefaultState();
	}

} 
