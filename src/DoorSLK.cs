/*
 * Sliding door that an OpenDoor call tweens open. It then waits, closes once allowed, and plays a
 * sound each way. OTween drives motion through callbacks named by string: UpdateOpenDoor or
 * UpdateCloseDoor get each tween value, and EndOpen starts the wait. isOpen keeps a second open
 * from starting while one is in progress.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class DoorSLK : MonoBehaviour {
	public float translateValue;
	public float easeTime;
	public OTween.EaseType ease;
	public float waitTime;
	public bool isRotated;
    /// <summary>
    /// Held false by DoorManager while its trigger is occupied; WaitToClose polls it before
    /// closing.
    /// </summary>
    public bool canBeClosed = true;

	private Vector3 StartlocalPos;
	private Vector3 endlocalPos;
    private bool isOpen;
    private Vector3 originalLocalPosition;
	
	
	void Start () {
		StartlocalPos = transform.localPosition;
		// isRotated picks the local axis for the end offset: X when set, Z otherwise.
		if (isRotated){
			endlocalPos = StartlocalPos + new Vector3(-translateValue, 0, 0);;
		} else{
			endlocalPos = StartlocalPos + new Vector3(0, 0, -translateValue);
		}
		gameObject.isStatic = false;
		
	}
	public void OpenDoor(){ // called by door manager
		// isOpen is cleared only when closing starts, so calls during opening or waiting do
		// nothing.
		if (!isOpen) {
			if (isRotated){
                endlocalPos = StartlocalPos + new Vector3(-translateValue, 0, 0);
		    } else{
                endlocalPos = StartlocalPos + new Vector3(0, 0, -translateValue);
		    }
			// Tweens from 0 to -translateValue over easeTime, calling UpdateOpenDoor with each
			// value.
			OTween.ValueTo(gameObject, ease, 0f,  -translateValue, easeTime, 0, "StartOpen", "UpdateOpenDoor", "EndOpen");
            MasterAudio.PlaySound3DAtTransform("FX", gameObject.transform, 1, null, 0f, "doorOpen");
            isOpen = true;

		}
	}
    void UpdateOpenDoor(float f)
    {
		// Offsets from the saved start along the door's X axis expressed in world space, so f = -2
		// moves it 2 units against that axis.
		Vector3 dir = transform.TransformDirection(new Vector3(1, 0, 0));
        transform.localPosition = StartlocalPos + dir*f;
	}
	void EndOpen(){
		StartCoroutine (WaitToClose());
	}
	IEnumerator WaitToClose(){
		// Waits waitTime, then rechecks every 3 seconds, so closing can begin up to 3 s after the
		// last occupant leaves.
		yield return Utils.GetDelay(waitTime);
        while (!canBeClosed)
        {
            yield return Utils.GetDelay(3f);
        }
        // Cleared as the door starts closing, so OpenDoor can open it again from then on.
        isOpen = false;
        OTween.ValueTo(gameObject, ease, 0f, translateValue, easeTime, 0, "StartClose", "UpdateCloseDoor", "EndClose");
        MasterAudio.PlaySound3DAtTransform("FX", gameObject.transform, 1, null, 0f, "doorOpen");
	}
    void UpdateCloseDoor(float f)
    {
        // With f rising from 0 to translateValue, this puts the door at endlocalPos plus f along
        // its X axis.
        Vector3 dir = transform.TransformDirection(new Vector3(-f, 0, 0));
        transform.localPosition = endlocalPos-dir;
    }
	public void FastCloseDoor(){
		// Stops a pending WaitToClose so it cannot start a second close tween later.
		StopAllCoroutines ();
		isOpen = false;
		OTween.ValueTo(gameObject, ease, 0f, translateValue, easeTime, 0, "StartClose", "UpdateCloseDoor", "EndClose");
        MasterAudio.PlaySound3DAtTransform("FX", gameObject.transform, 1, null, 0f, "doorOpen");
	}
}
