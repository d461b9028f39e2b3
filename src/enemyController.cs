/*
 * Chases a target found by name each frame: it pushes itself down, faces the target, applies a
 * normalized force toward it and spawns fuoco while the target exists. FixedUpdate records the yaw
 * and levels the object only when pitch or roll goes past 90 degrees; each leveling also spawns a
 * cerchioDiStelle and plays sounds. Every collision spawns fiammata and plays both esplosione and
 * botta.
 */
using UnityEngine;



public class enemyController : MonoBehaviour {
	public GameObject fiammata;
	public AudioClip esplosione;
	
	public float forza;
	public float forzaSalto;
	public bool staPerTerra;
	public AudioClip botta;
	public string nomePavimento;
	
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
	
	
	public float angoloY;
	public float spintaVersoIlBasso;
	
	public GameObject cerchioDiStelle;
	public AudioClip suonoStabilizza;
	
	public string nomeOggettoDaSeguire;
	
    public GameObject scrittaBonusMenoUno;
    
    public GameObject distruzioneEsplosione;
	
	// Use this for initialization
	void Start () {
		staPerTerra = false;
		direzioneDestra = true;
		angolo = 0;
		sparoOccupato = false;
	}
	
	void FixedUpdate() {
		//fizyka del movimento
		
		
		angoloY = transform.eulerAngles.y;
		
		
	
		// Unlike carController, leveling happens only when flipped, so ordinary tilting below 90
		// degrees is left alone.
		if(transform.eulerAngles.x > 90 && transform.eulerAngles.x < 270)  {
			stabilizza();
		}
		else if(transform.eulerAngles.z > 90 && transform.eulerAngles.z < 270) {
			stabilizza();
		}
	
	}
	
	
	// Update is called once per frame
	void Update () {
		// Downward force per second, scaled by Time.deltaTime; this class does not pin its height.
		rigidbody.AddForce(new Vector3(0, -spintaVersoIlBasso * Time.deltaTime, 0));
		
		
		//Segue l'oggetto cambiando quella variabile
		GameObject obiettivo = GameObject.Find(nomeOggettoDaSeguire);
		
		if(obiettivo != null){
			// LookAt aims at the target's full position, so a height difference tilts the object
			// and can trigger leveling in FixedUpdate.
			transform.LookAt(obiettivo.transform.position);

			transform.rigidbody.AddForce((obiettivo.transform.position - transform.position).normalized * forza * Time.deltaTime);
			// Runs on every frame the target exists, spawning fuoco at this object's position each
			// time.
			creaFuoco();
		}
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
			// Uses a fixed rotation of (-90, 0, 0) instead of the object's own rotation.
			GameObject nuovaFiammata = (GameObject)Instantiate(fiammata, transform.position, Quaternion.Euler(-90,0,0));
			nuovaFiammata.AddComponent("TimedObjectDestructor");
			audio.PlayOneShot(esplosione);
	}
	
	public void creaFumo() {
		GameObject nuovoFumo = (GameObject)Instantiate(fumo, transform.position, transform.rotation);
		nuovoFumo.AddComponent("TimedObjectDestructor");
	}
	
	public void creaFuoco() {
		GameObject nuovoFuoco = (GameObject)Instantiate(fuoco, transform.position, transform.rotation);

	}
	
	public void spara() {
		audio.PlayOneShot(suonoSparo);
		GameObject bocca = GameObject.Find("boccaDelCannone");
		
		GameObject newSparo = (GameObject)Instantiate(sparo, bocca.transform.position, transform.rotation);
		
		// Velocity comes from this object's forward, not the muzzle's, and has length forzaSparo.
		newSparo.rigidbody.velocity = transform.TransformDirection (Vector3.forward * forzaSparo);
	}
	
	public void creaCerchioDiStelle() {
	
			
			
			GameObject nuovoCerchioDiStelle = (GameObject)Instantiate(cerchioDiStelle, transform.position, Quaternion.identity);
			audio.PlayOneShot(esplosione);

		
	}
	
	public void stabilizza() {
		transform.rotation = Quaternion.Euler( new Vector3(0, angoloY, 0) );
		// A leveling call also plays esplosione from creaCerchioDiStelle and then suonoStabilizza.
		creaCerchioDiStelle();
		audio.PlayOneShot(suonoStabilizza);
	}
}
