/*
 * Turns the object each frame to face the main camera, yawing only, so it stays upright.
 */
using UnityEngine;

public class BillboardLaub : MonoBehaviour
{
    private Transform mainCamTransform;
    private Transform cachedTransform;
	void Start () {
	    mainCamTransform = Camera.main.transform;
        cachedTransform = transform;
	}

    // Update is called once per frame
    void Update()
    {
        Vector3 camToThis = mainCamTransform.position - cachedTransform.position;
        // Keeping only the height gap sets the look target to the camera at this object's height,
        // e.g. camera (3,5,4), object (0,1,0) gives (3,1,4).
        camToThis.x = 0;
        camToThis.z = 0;
        cachedTransform.LookAt(mainCamTransform.position - camToThis);
	}


}
