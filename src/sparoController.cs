/*
 * Projectile that plays suonoSparo on start and drops a copy of oggettoSciaOmbra at its position
 * every 0.2 s. While it exists, it shows "can't shoot" in the lower right. It ends when
 * tempoDiVita elapses or at the first contact whose collider name contains nomeOggettoDaSeguire.
 * Either way it calls pallaEsplosa on the carController of the object named nomeRobotCheSpara,
 * then spawns an explosion and destroys itself.
 */
using UnityEngine;



public class sparoController : MonoBehaviour {
	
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
	public GameObject oggettoSciaOmbra;
	
	
	Vector3 shadowPosition;
	GameObject shadow;
	
	void Start () {
		staPerTerra		= false;
		direzioneDestra	= true;
		angolo			= 0;
		sparoOccupato	= false;
		startTime		= Time.time;
		
		audio.PlayOneShot(suonoSparo);
		
		// The first trail copy is made at once, then one every 0.2 s: a 2 s lifetime leaves about
		// 11 copies; repeating stops when this object is destroyed.
		InvokeRepeating("creaTracciaOmbra",0,0.2f);
		
	}
	
	void FixedUpdate () {
		
	}
	
	void Update () {
		if(Time.time - startTime > tempoDiVita) {
			
			// Unlike the shadow ball, the timeout here also tells the robot, so it hears once
			// whether the shot hits or expires.
			comunicaEsplosione();//comunica al robotone che la pallaè scoppiata.
			
			distruggiTeStesso();
		}
		
		
	}
	
	void OnCollisionEnter(Collision collision) {
	
		creaFiammata();
		
		audio.PlayOneShot(botta);
		
		foreach(ContactPoint contatto in collision.contacts){
			
			
			if(contatto.otherCollider.name.Contains(nomeOggettoDaSeguire)){
				comunicaEsplosione();//comunica al robotone che la palla è scoppiata.
				
				Invoke("distruggiTeStesso",0);
				
				// Only the first matching contact is handled in a collision.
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
		
		aggiorna.presoIlBonusPiu(0);
		
		
		
		
	}
	
	void OnGUI(){
		
		GUIStyle text_style = new GUIStyle();
		
		text_style.normal.textColor = Color.blue;
		text_style.fontSize = 30;
		text_style.font = carattere;
		// Drawn every pass while a shot exists, so the message lasts exactly as long as the
		// projectile.
		GUI.Label(new Rect(Screen.width-250,Screen.height-70,300,100),"can't shoot",text_style);
		
		text_style.normal.textColor = Color.yellow;
		// The yellow copy, 5 px right and down, is drawn over the blue one as a shadowed label.
		GUI.Label(new Rect(Screen.width-245,Screen.height-65,300,100),"can't shoot",text_style);
		
	}
	
	public void creaTracciaOmbra(){
		// Both fields are overwritten on each call, so only the latest trail copy is kept.
		shadowPosition = transform.position;
		
		shadow = (GameObject) Instantiate (oggettoSciaOmbra,shadowPosition,transform.rotation);
	
	}
}
