/*
 * Builds a level at scene start. It sets the ground material, moves four border objects outside
 * the play limits and fills an X by Z grid with building prefabs. The static level, starting at 1,
 * is used as a 1-based index into materiali_del_confine, costruzioniDaPiazzare and Yoggetti, so
 * each array needs at least level entries.
 */
using UnityEngine;


public class WorldGenerator : MonoBehaviour {
	
	public float[] Xoggetti;
	public float[] Yoggetti;
	public float[] Zoggetti;
	
	public float XMIN;
	public float XMAX;
	public float ZMIN;
	public float ZMAX;
	public float YPAVIMENTO;
	
	/// <summary>
	/// Static, so it is shared by every instance and keeps its value when a scene reloads rather
	/// than returning to 1.
	/// </summary>
	public static int level = 1;
	
	public Material[] materiali;
	public Material[] materiali_del_confine;
	
	public Font carattere;
	
	protected bool creato = false;
	public GameObject[] costruzioniDaPiazzare; //sono le costruzioni che possono essere messe.

	void Start () {
		
		
		generaMondo(); 
	}
	
	void Update () {
		
		
		
	}
	
	public void generaConfini(){
			
		GameObject terra = GameObject.Find("terra");
		terra.renderer.material = materiali_del_confine[ level - 1];

		
		
		GameObject bordo = GameObject.Find("bordo1");	
		// Each border sits 120 units past its limit at floor height and is centred on 0 along the
		// other axis.
		bordo.transform.position = new Vector3(XMIN-120,YPAVIMENTO,0);
		bordo = GameObject.Find("bordo2");	
		bordo.transform.position = new Vector3(XMAX+120,YPAVIMENTO,0);
		bordo = GameObject.Find("bordo3");	
		bordo.transform.position = new Vector3(0,YPAVIMENTO,ZMAX+120);
		bordo = GameObject.Find("bordo4");	
		bordo.transform.position = new Vector3(0,YPAVIMENTO,ZMIN-120);
		
		
		
		
	}
	


	void OnGUI (){}
	
	void generaPalazziACubetti(){
		for(int i = 0;i<Xoggetti.Length;i++){//fila	
			for(int j = 0;j<Zoggetti.Length;j++){//scansiona la colonna	
				// One building per X and Z pair: 4 X values and 5 Z values give 20 instances, all
				// at this level's height.
				GameObject o = (GameObject) Instantiate (costruzioniDaPiazzare[level-1],new Vector3(Xoggetti[i],Yoggetti[level-1],Zoggetti[j]),Quaternion.identity);
			}
		}
	}
	
	public void generaMondo(){
		generaConfini();
		generaPalazziACubetti();
	}
	
}
