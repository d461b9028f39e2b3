/*
 * Chases a target found by name each frame: it copies the target's carController.altezzaFissa as
 * its own height, faces the target and pushes toward it with a fixed-size force. Any collision
 * spawns fiammata at its position and destroys the object.
 */
using UnityEngine;



public class enemyCarController : MonoBehaviour {
	public GameObject fiammata;
	public AudioClip esplosione;
	
	public float forza;

	public AudioClip botta;
	
	public GameObject fumo;
	public GameObject fuoco;
	public GameObject sparo;
	public AudioClip suonoSparo;
	public float forzaSparo;
	
	public string nomeOggettoDaSeguire;
	
    public GameObject scrittaBonusMenoUno;
    
    public GameObject distruzioneEsplosione;
	
	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate() {
	}
	
	
	// Update is called once per frame
	void Update () {
		//Segue l'oggetto cambiandolo prima in quella variabile
		GameObject obiettivo = GameObject.Find(nomeOggettoDaSeguire);
		
		if(obiettivo != null) {
			// The target must carry carController; otherwise GetComponent returns null and reading
			// altezzaFissa fails.
			float altezzaFissa = obiettivo.GetComponent<carController>().altezzaFissa;
			transform.position = new Vector3(transform.position.x, altezzaFissa, transform.position.z);
			transform.LookAt(obiettivo.transform.position);
			
			// The direction is normalized, so the force is forza·dt whatever the distance to the
			// target.
			transform.rigidbody.AddForce((obiettivo.transform.position - transform.position).normalized * forza * Time.deltaTime);
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		//Crea un fiammata in quel punto
		creaFiammata();
		
		// The effect is spawned before Destroy so it appears where the object was when it hit.
		Destroy(gameObject);
		
	}
	void OnCollisionExit(Collision collision) {
	
	}
	
	public void creaFiammata() {
			GameObject nuovaFiammata = (GameObject)Instantiate(fiammata, transform.position, transform.rotation);
			nuovaFiammata.AddComponent("TimedObjectDestructor");
	}
}
