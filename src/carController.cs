/*
 * Drives a player vehicle from five on-screen buttons that Start looks up by name. Each Update
 * reads every button's premuto flag and clears it, so one press acts for one frame: up or down
 * thrusts along the current yaw, left or right turns about world Y, and fire spawns a shot.
 * FixedUpdate records the yaw into angoloY, pins the height to altezzaFissa, zeroes the spin and
 * resets the rotation to yaw only, so Update's thrust direction comes from the previous physics
 * step. Firing is gated by puoiSparare: spara clears it and only pallaEsplosa sets it again, so
 * one shot is live at a time.
 */
using System;
using UnityEngine;



public class carController : MonoBehaviour {
	public GameObject fiammata;
	public AudioClip esplosione;
	
	/// <summary>
	/// Thrust per second; Update multiplies it by Time.deltaTime and turns it by angoloY before
	/// applying it.
	/// </summary>
	public float forza;
	public float forzaSalto;
	public bool staPerTerra;
	public AudioClip botta;
	public string nomePavimento;
	
	/// <summary>
	/// Used once in Start to move the car down in y and forward in z by this amount.
	/// </summary>
	public float distanzaDallaCamera;
	
	public bool direzioneDestra;
	public bool direzioneSu;
	public GameObject fumo;
	public GameObject fuoco;
	
	public float angolo;
	
	public float velocitaRotazione;
	public GameObject sparo;
	
	public bool sparoOccupato;
	public AudioClip suonoSparo;
	public float forzaSparo;
	
	/// <summary>
	/// FixedUpdate forces the y position to this value every step, and enemyCarController copies it
	/// for its own height.
	/// </summary>
	public float altezzaFissa;
	
	/// <summary>
	/// Written each FixedUpdate from the current yaw and read by Update for thrust direction and by
	/// stabilizza to keep the heading.
	/// </summary>
	public float angoloY;
	/// <summary>
	/// Downward force per second, applied every Update and scaled by Time.deltaTime.
	/// </summary>
	public float spintaVersoIlBasso;
	
	public GameObject cerchioDiStelle;
	public AudioClip suonoStabilizza;
	
	public bool sparopremuto;
	/// <summary>
	/// Cleared by spara and set again only by pallaEsplosa (or Start), so FIRE presses in between
	/// do nothing.
	/// </summary>
	public bool puoiSparare;
		
	/// <summary>
	/// These objects must exist in the scene when Start runs, because Update calls GetComponent on
	/// them every frame without a null check.
	/// </summary>
	private GameObject buttonUP;
	private GameObject buttonDOWN;
	private GameObject buttonLEFT;
	private GameObject buttonRIGHT;
	private GameObject buttonFIRE;

	// Use this for initialization
	void Start () {
		staPerTerra = false;
		direzioneDestra = true;
		angolo = 0;
		sparoOccupato = false;
		sparopremuto = false;
		puoiSparare = true;
		
		// Example: with distanzaDallaCamera 10, a start position of (0, 5, 0) becomes (0, -5, 10).
		transform.position = new Vector3(transform.position.x, transform.position.y - distanzaDallaCamera, transform.position.z + distanzaDallaCamera);
		
		buttonUP = GameObject.Find("GUIbuttonUP");
		buttonDOWN = GameObject.Find("GUIbuttonDOWN");
		buttonLEFT = GameObject.Find("GUIbuttonLEFT");
		buttonRIGHT = GameObject.Find("GUIbuttonRIGHT");
		buttonFIRE = GameObject.Find("GUIbuttonFIRE");
	}
	
	void FixedUpdate() {
		//fizyka del movimento
		
		
		angoloY = transform.eulerAngles.y;
		
		
	
		// Euler angles are reported in 0 to 360, so a pitch or roll strictly between 90 and 270
		// means the car is past upright.
		if(transform.eulerAngles.x > 90 && transform.eulerAngles.x < 270)  {
			stabilizza();
		}
		else if(transform.eulerAngles.z > 90 && transform.eulerAngles.z < 270) {
			stabilizza();
		}
		
		transform.position = new Vector3(transform.position.x, altezzaFissa, transform.position.z);
		
		// Zeroing the spin and calling stabilizza on every step keeps only the yaw that
		// transform.Rotate sets in Update.
		rigidbody.angularVelocity = new Vector3(0,0,0);
		stabilizza();
	}
	
	
	// Update is called once per frame
	void Update () {
		if(buttonUP.GetComponent<GestioneTouchButton>().premuto) {		
			// Local forward (0, 0, forza·dt) is rotated about world Y by angoloY; at angoloY 90 it
			// becomes (forza·dt, 0, 0), pointing along +x.
			Quaternion spostamento = Quaternion.AngleAxis(angoloY, Vector3.up);
			Vector3 spostamentoForza = new Vector3 (0,0,forza * Time.deltaTime);
			spostamentoForza = spostamento *spostamentoForza;	
			rigidbody.AddForce(spostamentoForza);
			creaFuoco();
			
			// Clearing the flag means the button must set premuto again on each frame for thrust
			// to continue.
			buttonUP.GetComponent<GestioneTouchButton>().premuto = false;
		}
		
		if(buttonDOWN.GetComponent<GestioneTouchButton>().premuto) {
			Quaternion spostamento = Quaternion.AngleAxis(angoloY, Vector3.up);
			Vector3 spostamentoForza = new Vector3 (0,0,- forza * Time.deltaTime);
			spostamentoForza = spostamento *spostamentoForza;	
			rigidbody.AddForce(spostamentoForza);
			creaFuoco();
			buttonDOWN.GetComponent<GestioneTouchButton>().premuto = false;
		}
		
		if(buttonLEFT.GetComponent<GestioneTouchButton>().premuto) {	
			// Turning happens in world space around Y, so the stored yaw in angoloY follows it on
			// the next physics step.
			transform.Rotate(0f, -velocitaRotazione * Time.deltaTime, 0f, Space.World);
			buttonLEFT.GetComponent<GestioneTouchButton>().premuto = false;
		}

		if(buttonRIGHT.GetComponent<GestioneTouchButton>().premuto) {
			transform.Rotate(0f, velocitaRotazione * Time.deltaTime, 0f, Space.World);
			buttonRIGHT.GetComponent<GestioneTouchButton>().premuto = false;
		}
		
		//SPARA
		if(buttonFIRE.GetComponent<GestioneTouchButton>().premuto) {
			// Invoke with zero delay runs spara later, not inside this call.
			if(puoiSparare) Invoke("spara", 0);
			buttonFIRE.GetComponent<GestioneTouchButton>().premuto = false;
		}
		
		// The push runs every frame, but FixedUpdate resets y to altezzaFissa afterwards.
		rigidbody.AddForce(new Vector3(0, -spintaVersoIlBasso * Time.deltaTime, 0));
	}
	
	/// <summary>
	/// Sets staPerTerra when any contact's collider name contains nomePavimento; in this file only
	/// Start sets it back to false.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		foreach(ContactPoint contact in collision.contacts) {
			//Se la macchina tocca il pavimento, stavolta può saltare
			if(contact.otherCollider.name.Contains(nomePavimento)) {
				staPerTerra = true;
			}
		}
	}
	
	void OnCollisionExit(Collision collision) {
	}
	public void creaFiammata() {
			// Spawns at the car's pose, adds TimedObjectDestructor by its type name, and plays
			// esplosione.
			GameObject nuovaFiammata = (GameObject)Instantiate(fiammata, transform.position, transform.rotation);
			nuovaFiammata.AddComponent("TimedObjectDestructor");
			audio.PlayOneShot(esplosione);
	}
	
	public void creaFumo() {
		GameObject nuovoFumo = (GameObject)Instantiate(fumo, transform.position, transform.rotation);
		nuovoFumo.AddComponent("TimedObjectDestructor");
	}
	
	public void creaFuoco() {
		// The engine object is looked up by name on each call, so an object named "motore" must
		// exist or the position read fails.
		GameObject motore = GameObject.Find("motore");

		GameObject nuovoFuoco = (GameObject)Instantiate(fuoco, motore.transform.position, transform.rotation);

	}
	
	public void spara() {
		// The gate is cleared first, so Update stops queuing further shots until pallaEsplosa
		// runs.
		puoiSparare = false;
		audio.PlayOneShot(suonoSparo);
		GameObject bocca = GameObject.Find("boccaDelCannone");
		
		GameObject newSparo = (GameObject)Instantiate(sparo, bocca.transform.position, transform.rotation);
		
		// TransformDirection keeps the length, so the shot leaves along the muzzle's forward at
		// speed forzaSparo; with forzaSparo 20 the speed is 20.
		newSparo.rigidbody.velocity = bocca.transform.TransformDirection (Vector3.forward * forzaSparo);
	}
	
	public void creaCerchioDiStelle() {
	
			
			
			GameObject nuovoCerchioDiStelle = (GameObject)Instantiate(cerchioDiStelle, transform.position, Quaternion.identity);
			audio.PlayOneShot(esplosione);

		
	}
	
	public void stabilizza() {
		// Drops pitch and roll and keeps the heading stored in angoloY.
		transform.rotation = Quaternion.Euler( new Vector3(0, angoloY, 0) );
	}
	
	/// <summary>
	/// Re-enables firing; apart from Start this is the only place puoiSparare becomes true.
	/// </summary>
	public void pallaEsplosa() {
		audio.PlayOneShot(esplosione);
		puoiSparare = true;
	}
}
