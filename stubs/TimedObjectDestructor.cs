// Replacement for the Standard Assets script TimedObjectDestructor (outside code, not the original):
// destroys its object a set time after it starts.
using UnityEngine;

public class TimedObjectDestructor : MonoBehaviour {
	
	public float seconds = 1;
	
	void Start () {
		Invoke("destroyNow", seconds);
	}
	
	void destroyNow () {
		Destroy(gameObject);
	}
}
