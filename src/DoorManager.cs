/*
 * Trigger volume that opens up to two doors when a player or monster enters. It counts occupants
 * so the doors may close only after the last one leaves, and it ignores entries and exits while
 * locked.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour {
	public DoorSLK door1;
	public DoorSLK door2;
	public bool isLocked;
	private int counter = 0;
	
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider coll){
		if (coll.CompareTag ("Player") || coll.CompareTag("Monster")) {
            if (!isLocked)
            {
                // Counts Player and Monster colliders currently inside.
                counter++;
                if (door1 != null)
                {
                    door1.OpenDoor();
                    // The door then waits in its own coroutine until this flag is set back to
                    // true.
                    door1.canBeClosed = false;
                }
                if (door2 != null)
                {
                    door2.OpenDoor();
                    door2.canBeClosed = false;
                }
            }
		}
	}
	void OnTriggerExit(Collider coll){
		if ((coll.CompareTag ("Player") || coll.CompareTag("Monster")) && !isLocked) {
            counter--;
			// Only the exit that brings the count to zero releases the doors, e.g. two entries and
			// one exit leave it at 1.
			if(door1 != null && counter == 0){
			    door1.canBeClosed = true;
            }
			if(door2 != null && counter == 0){
				door2.canBeClosed = true;
            }
		}
	}
	/// <summary>
	/// Closes both doors at once, whatever the occupant count.
	/// </summary>
	public void FastCloseDoor(){
		if (door1 != null)
			door1.FastCloseDoor ();
		if (door2 != null)
			door2.FastCloseDoor ();
	}
}
