/*
 * Short-lived ball that plays suonoSparo on start and explodes once tempoDiVita seconds pass. Each
 * collision spawns a flame effect and plays botta. The first contact whose collider name contains
 * nomeOggettoDaSeguire adds one bonus second through GestioneCamera and tells the robot's
 * carController the ball burst. After that the ball destroys itself. The timeout path only
 * destroys the ball; it reports nothing to the robot or the camera.
 */
using UnityEngine;



public class ballShadowController : MonoBehaviour {
	
	public GameObject fiammata;
	public AudioClip esplosione;
	
	public float forza = 0;
	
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
	
	
	
	public GameObject 	sparo;
	public bool 		sparoOccupato;
	public AudioClip 	suonoSparo;
	public float 		forzaSparo;
	public float 		angoloY;
	public float 		spintaVersoIlBasso;
	public GameObject 	cerchioDiStelle;
	public AudioClip 	suonoStabilizza;
	public string 		nomeOggettoDaSeguire;
	public GameObject 	scrittaBonusMenoUno;
	public GameObject 	distruzioneEsplosione;
	public string 		nomeRobotCheSpara;
	public float 		tempoDiVita;
	private float 		startTime;
	public Font 		carattere;
	
	
	
	void Start () {
		staPerTerra		= false;
		direzioneDestra	= true;
		angolo			= 0;
		sparoOccupato	= false;
		startTime		= Time.time;
		
		// PlayOneShot uses the AudioSource on this object, so one must be attached for both
		// sounds.
		audio.PlayOneShot(suonoSparo);
	}
	
	void FixedUpdate () {
		
	}
	
	void Update () {
		if(Time.time - startTime > tempoDiVita) {
			
			// Destroy is deferred to frame end; after that the check does not repeat, since the
			// object is gone.
			distruggiTeStesso();
		}
		
		
	}
	
	void OnCollisionEnter(Collision collision) {
	
		creaFiammata();
		
		audio.PlayOneShot(botta);
		
		foreach(ContactPoint contatto in collision.contacts){
			
			
			if(contatto.otherCollider.name.Contains(nomeOggettoDaSeguire)){
				
				//Se sei la palla nera...deve sapere questo
				comunicaBonus();
				
				
				comunicaEsplosione();//comunica al robotone che la palla è scoppiata.
				
				// The ball is removed at frame end, and the break keeps later matching contacts
				// from repeating the bonus.
				distruggiTeStesso();
				
				break; 
				
			}
			
		}
	}
	
	void OnCollisionExit(Collision collision) {
		
		
		
	}
	public void creaFiammata(){
		GameObject o = (GameObject) Instantiate (fiammata,transform.position,Quaternion.AngleAxis(90,Vector3.left));
		o.AddComponent("TimedObjectDestructor");
	}
	public void creaFumo(){
		GameObject o = (GameObject) Instantiate (fumo,transform.position,transform.rotation);
		o.AddComponent("TimedObjectDestructor");
	}
	public void creaFuoco(){
		GameObject o = (GameObject) Instantiate (fuoco,transform.position,transform.rotation);
		
		
	}
	
	public void distruggiTeStesso(){
		GameObject esplo = (GameObject) Instantiate (distruzioneEsplosione,transform.position,Quaternion.AngleAxis(90,Vector3.left));
		
		Destroy(this.gameObject);
	}
	
	public void comunicaEsplosione(){
		
		 GameObject robotone = GameObject.Find(nomeRobotCheSpara);//trova il gioiellino del robotone
		 
		 carController disintegra =  robotone.GetComponent<carController>();
		
		disintegra.pallaEsplosa();
		

	}
	public void comunicaBonus(){
		 GameObject telecamera = GameObject.Find("Main Camera");
		 
		 GestioneCamera aggiorna =  telecamera.GetComponent<GestioneCamera>();
		
		// A fixed 1 is sent, unlike the enemy ball, which sends its rounded remaining seconds.
		aggiorna.presoIlBonusPiu(1);
		
		
		
		
	}
	
	void OnGUI(){}
}
