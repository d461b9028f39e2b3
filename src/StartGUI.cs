/*
 * Draws a start menu with Unity's immediate-mode GUI. Five public flags pick which pages each
 * OnGUI pass draws: a home page, a loading screen, a help page and an about page, or the app
 * quits. Start selects the home page. The home buttons clear every flag and set one. The Back
 * buttons on help and about clear only their own flag and set homePage again. Once play is set,
 * the loading screen is drawn and the "game" scene is loaded.
 */
using UnityEngine;

public class StartGUI : MonoBehaviour {
	
	public bool homePage;
	public bool play;
	public bool help;
	public bool about;
	public bool Exit;
	
	public Color coloreBottoni;
	public Texture playTexture;
	public Texture logoWan;
	public Texture logoWan2;
	public Texture helpTexture; 
	public Texture aboutTexture; 
	public Texture exitTexture; 
	public Texture valnevikYellow;
	public Texture loadTexture;
	public Texture controlsTexture;
	public Texture backTexture;
	public Texture aboutValbevikTexture;
	public Texture valnevikAboutTexture;
	public Color coloreScritte;
	
	Vector2 scrollposition;
	public Font carattere;

	void Start () {
		homePage= true;
		play= false;
		help= false;
		about= false;
		Exit= false;
		
		// Time.timeScale is global and survives scene loads, so without this any value left by an
		// earlier scene would carry into the menu.
		Time.timeScale = 1;//-----rimette a posto il Time.timeScale ---
	}
	
	void Update () {
		
		
	}
	
	void OnGUI () {
		
		if(homePage){
			 
			// Areas are centred on the logo's width, so logoWan must be assigned: with a 1024 px
			// screen and a 600 px logo, x = (1024-600)/2 = 212.
			GUILayout.BeginArea(new Rect((Screen.width-logoWan.width)/2, 30, logoWan.width, Screen.height - 60));//pagina unica principale
			GUILayout.Label(logoWan);
			GUILayout.Label(logoWan2);
			GUILayout.Label(valnevikYellow);
			GUILayout.EndArea();
			
			
			// Two half-logo-wide columns start at y 240: with a 600 px logo the left one spans x
			// 212 to 512, and the right one starts at 512.
			GUILayout.BeginArea(new Rect((Screen.width-logoWan.width)/2, 240, logoWan.width/2, Screen.height - 60));//colonna sx bottoni
			// Button returns true only in the pass where it is clicked, and play is tested further
			// down in this same OnGUI call, so the loading screen appears in the same pass as the
			// click.
			if(GUILayout.Button(playTexture)){
				homePage = false;
				play= true;
				help= false;
				about= false;
				Exit= false;
			}
			
			
			if(GUILayout.Button(helpTexture)) {
				homePage= false;
				play= false;
				help= true;
				about= false;
				Exit= false;
			}
			
			GUILayout.EndArea();
			
			GUILayout.BeginArea(new Rect((Screen.width-logoWan.width)/2+logoWan.width/2, 240, logoWan.width/2, Screen.height - 60));//colonna dx bottoni
			if(GUILayout.Button(aboutTexture)) {
				homePage = false;
				play= false;
				help= false;
				about= true;
				Exit= false;
			}
			
			if(GUILayout.Button(exitTexture)) {
				homePage = false;
				play= false;
				help= false;
				about= false;
				Exit= true;
			}
			GUILayout.EndArea();
			
		}//fine homePage


		if(play){
			GUILayout.BeginArea(new Rect((Screen.width-logoWan.width)/2, 30, logoWan.width, Screen.height -10));//pagina unica principale
			GUILayout.Label(loadTexture);
			GUILayout.Label(valnevikYellow);
			GUILayout.EndArea();
			
			// This runs on every OnGUI pass while play stays true, so the load is requested
			// repeatedly until the scene actually changes.
			Application.LoadLevel("game"); 
		}

		
		if(help){
			GUILayout.BeginArea(new Rect(10, 30, Screen.width-20, Screen.height -10));
			GUILayout.Label(controlsTexture);
			
			// Help and about share scrollposition, so an offset scrolled on one page is kept when
			// the other opens; the view is half the screen tall.
			scrollposition = GUILayout.BeginScrollView(scrollposition,GUILayout.Width(Screen.width-20),GUILayout.Height(Screen.height/2));
			
			
			// The style is rebuilt on every OnGUI pass; it is local and not cached between frames.
			GUIStyle text_style0 = new GUIStyle();
			text_style0.fontSize = 20;
			text_style0.fontStyle = FontStyle.Bold;
			text_style0.normal.textColor = Color.yellow;
			text_style0.font = carattere;
			
			GUILayout.Label("Arrow keys: Move.", text_style0);
			GUILayout.Label("Fire 1: load current/next level.", text_style0);
			GUILayout.Label("Key 'Escape': Exit Game.", text_style0);
			
			string scritta = "Total Devastation is an action game based on physics.\nThe aim of the game is to destroy as many bricks as possible \nwith the steel ball connected with an elastic.\nThe iron ball has destructive power only if \nit exceeds the speed limit, beyond which appears \naround the ball a green light.\nYou have a time limit for each level.\nYOU CAN DESTROY THE CUBES ONLY IF \nTHERE IS THE GREEN LIGHT AROUND THE IRON BALL.\nThe ball control is very intuitive and fun.\nYou play against time and physics.";
			
			GUILayout.Label(scritta, text_style0);
			
			GUILayout.EndScrollView();
			
			// Only help needs clearing here: this page is reached only from home, where every
			// other flag was already cleared.
			if(GUILayout.Button(backTexture)) {
				homePage= true;
				help= false;
			}
			GUILayout.EndArea();
		}
		
		if(about){
			GUILayout.BeginArea(new Rect(10, 30, Screen.width-20, Screen.height -10));
			GUILayout.Label(logoWan);
			
			scrollposition = GUILayout.BeginScrollView(scrollposition,GUILayout.Width(Screen.width-20),GUILayout.Height(Screen.height/2));
			
			GUIStyle text_style = new GUIStyle();
			text_style.fontSize = 20;
			text_style.fontStyle = FontStyle.Bold;
			text_style.normal.textColor = Color.yellow;
			text_style.font = carattere;
			
			GUILayout.Label("Design: Jane Roe", text_style);
			GUILayout.Label("Graphics: Jane Roe", text_style);
			GUILayout.Label("Programming: Jane Roe", text_style);
			GUILayout.Label("Music: Various Artists", text_style);
			GUILayout.Label(valnevikAboutTexture);
			GUILayout.Label("Italian independent game development team", text_style);
			GUILayout.Label("http://studio.example/", text_style);
		
			GUILayout.EndScrollView();
			
			if(GUILayout.Button(backTexture)) {
				homePage= true;
				about= false;
			}
			GUILayout.EndArea();
		}
		// Exit is tested on every pass after the pages; Application.Quit does nothing inside the
		// editor.
		if(Exit){
			Application.Quit();
		}
	}
}
