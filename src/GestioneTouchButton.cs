using UnityEngine;

/// <summary>
/// On-screen touch button: premuto is set each frame the button is held; carController reads it
/// and clears it.
/// </summary>
public class GestioneTouchButton : MonoBehaviour {
	
	public bool premuto;
	
	void OnMouseDrag () {
		premuto = true;
	}
}
