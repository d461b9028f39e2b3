/*
 * Moves a ball with the Vertical and Horizontal input axes by applying world-aligned forces, then
 * places the object named "Main Camera" directly above the ball every frame. Collisions spawn
 * fiammata and play esplosione and botta.
 */
using UnityEngine;



public class mainBallController : MonoBehaviour {
	public GameObject fiammata;
	public AudioClip esplosione;
	
	public float forza;
	public AudioClip botta;
	public string nomePavimento;
	public GameObject fumo;
	public GameObject fuoco;
	
	public float distanzaDallaCamera;
	
	private GameObject buttonUP;
	private GameObject buttonDOWN;
	private GameObject buttonLEFT;
	private GameObject buttonRIGHT;
	private GameObject buttonFIRE;
	
	// Use this for initialization
	void Start () {
		buttonUP = GameObject.Find("GUIbuttonUP");
		buttonDOWN = GameObject.Find("GUIbuttonDOWN");
		buttonLEFT = GameObject.Find("GUIbuttonLEFT");
		buttonRIGHT = GameObject.Find("GUIbuttonRIGHT");
		buttonFIRE = GameObject.Find("GUIbuttonFIRE");
	}
	
	void FixedUpdate() {
	}
	
	
	// Update is called once per frame
	void Update () {
		
		//Movimento in ogni direzione, premendo tasti differenti
		if(Input.GetAxis("Vertical") > 0) {
		
			// The force is along world z and is not rotated by the ball's heading.
			Vector3 spostamentoForza = new Vector3 (0,0,forza * Time.deltaTime);
					
			rigidbody.AddForce(spostamentoForza);
		}
		
		if(Input.GetAxis("Vertical") < 0) {
			Vector3 spostamentoForza = new Vector3 (0,0,-forza * Time.deltaTime);
			rigidbody.AddForce(spostamentoForza);
		}
		
		if(Input.GetAxis("Horizontal") < 0) {
			Vector3 spostamentoForza = new Vector3 (-forza*Time.deltaTime,0,0);
			rigidbody.AddForce(spostamentoForza);
		}

		if(Input.GetAxis("Horizontal") > 0) {
			Vector3 spostamentoForza = new Vector3 (forza*Time.deltaTime,0,0);
			rigidbody.AddForce(spostamentoForza);
		}

		
		// The camera is placed distanzaDallaCamera above the ball and keeps its own rotation.
		Vector3 posizione_finale = new Vector3(0,0,0);
		
		float posizionecubeX;
		float posizionecubeY;
		float posizionecubeZ;
		
		// The camera is looked up by name every frame, so an object named "Main Camera" must exist
		// or the position write fails.
		GameObject oggetto = GameObject.Find("Main Camera");
		
		posizionecubeX = transform.position.x;
		posizionecubeY = transform.position.y;
		posizionecubeZ = transform.position.z;
		
		// Example: with the ball at (3, 1, 4) and distanzaDallaCamera 10, the camera goes to (3,
		// 11, 4).
		posizione_finale = new Vector3(posizionecubeX, posizionecubeY + distanzaDallaCamera, posizionecubeZ);
		
		oggetto.transform.position = posizione_finale;
	}
	
	void OnCollisionEnter(Collision collision) {
		//Crea un fiammata in quel punto
		creaFiammata();
		// creaFiammata already plays esplosione, so each hit plays two clips.
		audio.PlayOneShot(botta);
	}
	void OnCollisionExit(Collision collision) {
	}
	
	public void creaFiammata() {
			GameObject nuovaFiammata = (GameObject)Instantiate(fiammata, transform.position, transform.rotation);
			nuovaFiammata.AddComponent("TimedObjectDestructor");
			audio.PlayOneShot(esplosione);
	}
	
	public void creaFumo() {
		GameObject nuovoFumo = (GameObject)Instantiate(fumo, transform.position, transform.rotation);
		nuovoFumo.AddComponent("TimedObjectDestructor");
	}
	
	public void creaFuoco() {
		// An object named "motore" must exist when this runs, since its position is read without a
		// null check.
		GameObject motore = GameObject.Find("motore");

		GameObject nuovoFuoco = (GameObject)Instantiate(fuoco, motore.transform.position, transform.rotation);

	}

}
