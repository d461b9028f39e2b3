using UnityEngine;

/// <summary>
/// Holds the level's time in seconds; the shots and balls that hit their target add their bonus.
/// </summary>
public class GestioneCamera : MonoBehaviour {
	
	public float tempoDelLivello;
	
	public void presoIlBonusPiu (int secondi) {
		tempoDelLivello += secondi;
	}
}
