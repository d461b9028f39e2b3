/*
 * Update, OnCollisionEnter and OnGUI all read the shared startTime, which gives the ball's current
 * countdown. Each Update adds an upward force and forces unit mass and continuous collision
 * detection. Every collision spawns a flame effect. On the first matching contact, the ball sends
 * the rounded remaining seconds to the GestioneCamera on "Main Camera" and calls pallaEsplosa on
 * the carController of the object named nomeRobotCheSpara. OnGUI draws the same countdown beside
 * the ball on screen.
 */
using UnityEngine;



/// <summary>
/// Enemy ball: its lifetime timer loops instead of ending the ball, and on a hit it pins a clone to
/// the target, reports the remaining seconds as bonus time and bursts.
/// </summary>
public class ballEnemyController : MonoBehaviour {
	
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
	
	/// <summary>
	/// Scaled by Time.deltaTime and added each Update, so the total push per second stays about the
	/// same at any frame rate; a negative value pushes down.
	/// </summary>
	public float spintaVerticale; //aggiunta per far sì che le palline cadano con una spinta fissa
	
	public GameObject 	oggettoCloneCollisione;
	
	void Start () {
		staPerTerra		= false;
		direzioneDestra	= true;
		angolo			= 0;
		sparoOccupato	= false;
		startTime		= Time.time;
	}
	
	void FixedUpdate () {
		
	}
	
	void Update () {
		// The clock restarts instead of ending the ball: with tempoDiVita 10, at 10.1 s the label
		// drops back to 10.
		if(Time.time - startTime > tempoDiVita) {
			
			startTime = Time.time;
		}
		
		rigidbody.AddForce(new Vector3(0,spintaVerticale*Time.deltaTime,0));
		
		// Set every frame, so Inspector values for mass and detection mode are always overridden.
		rigidbody.mass = 1;
		rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
		
	}
	
	void OnCollisionEnter(Collision collision) {
	
		creaFiammata();
		
		foreach(ContactPoint contatto in collision.contacts){
			
			
			if(contatto.otherCollider.name.Contains(nomeOggettoDaSeguire)){
				
				// creazione dell'oggetto clone
				GameObject clone = (GameObject) Instantiate(oggettoCloneCollisione, contatto.otherCollider.transform.position, contatto.otherCollider.transform.rotation);
				// The scale is set absolutely to 10, not multiplied onto the prefab's own scale.
				clone.transform.localScale = new Vector3 (10,10,10);
				 // connessione con Component Joint
				 
				 clone.AddComponent<FixedJoint>();
				 
				// The joint ties the clone to this ball's rigidbody.
				clone.GetComponent<FixedJoint>().connectedBody = rigidbody;
				
				
				//Tempo in cui sei vissuto: tempoConsumato
				float tempoConsumato = Time.time - startTime;
				// Rounded to whole seconds with banker's rounding: 10 - 3.4 = 6.6 gives 7, but 6.5
				// gives 6.
				double tempoRimasto = System.Math.Round(tempoDiVita - tempoConsumato,0);
				
				comunicaBonus((int) tempoRimasto);
				comunicaEsplosione();//comunica al robotone che la palla è scoppiata.
				
				distruggiTeStesso();
				
				// Destroy takes effect at frame end, so this push still reaches the ball; the hit
				// collider must have a rigidbody, and the push is 20 times that body's velocity.
				rigidbody.AddForce(contatto.otherCollider.rigidbody.velocity*20);
				
				// Stops after the first matching contact, so a collision with several matching
				// points yields only one bonus.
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
		
		 // The robot is found by name on every call, so an object with that exact name carrying
		 // carController must exist.
		 GameObject robotone = GameObject.Find(nomeRobotCheSpara);//trova il gioiellino del robotone
		 
		 carController disintegra =  robotone.GetComponent<carController>();
		
		disintegra.pallaEsplosa();
		

	}
	public void comunicaBonus(int tempoPalla){
		 GameObject telecamera = GameObject.Find("Main Camera");
		 
		 GestioneCamera aggiorna =  telecamera.GetComponent<GestioneCamera>();
		
		aggiorna.presoIlBonusPiu(tempoPalla);
		
		
		
		
	}
	
	
	void OnGUI(){
		
		GUIStyle text_style = new GUIStyle();
		
		text_style.normal.textColor = Color.blue;
		text_style.fontSize = 20;
		text_style.font = carattere;
		
		
		
		float tempoConsumato = Time.time - startTime;
		double tempoRimasto = System.Math.Round(tempoDiVita - tempoConsumato,0);
		
		Camera cam = GameObject.Find("Main Camera").camera;
		Vector2 isoPosition;
		isoPosition = new Vector2();

         if(cam != null) {
            // Screen points have a bottom-left origin while GUI uses top-left, hence the
            // Screen.height - y in the labels below.
            isoPosition = cam.WorldToScreenPoint(transform.position);
         }
		if(renderer.isVisible){
			
			// Blue first, then cyan shifted 2 px right and down over it, giving a shadowed number;
			// drawn only while the renderer is visible.
			GUI.Label(new Rect(isoPosition.x,Screen.height-isoPosition.y,300,100), ""+tempoRimasto ,text_style);
			
			text_style.normal.textColor = Color.cyan;
			GUI.Label(new Rect(isoPosition.x+2,Screen.height-isoPosition.y+2,300,100),""+tempoRimasto,text_style);
		}
		
		
		
	}
}
