/*
 * Runs the game scripts in a console: Main registers the two scene builders with Engine, loads the
 * menu, then feeds each input line to Esegui until the engine quits or input ends. Esegui either
 * sets engine state, such as a queued click or an axis value, or drives the engine directly with a
 * message, a collision or frames. Each builder makes its objects with Oggetto and pulls prefab
 * templates out of the scene with Modello. It then ends with Prepara, which fills the scripts'
 * asset and prefab fields from modelli and empties it, so every template must exist before Prepara
 * runs in the same build.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the Unity player's part: builds the "menu" and "game" scenes in code (art is blank
/// placeholders named after their fields) and runs them from commands typed one a line.
/// </summary>
public static class Host {
	
	/// <summary>
	/// Templates by object name, filled by Modello while a level is built and emptied by Prepara at
	/// its end; a later template with the same name replaces the earlier one.
	/// </summary>
	static Dictionary<string, GameObject> modelli = new Dictionary<string, GameObject>();
	
	static void Main () {
		// Invariant culture makes Vector3's printed form and float parsing use a dot on any
		// machine, so positions and typed axis values read the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Avvia();
		string riga;
		while(!Engine.quit && (riga = Console.ReadLine()) != null) {
			try {
				Esegui(riga);
			}
			catch(Exception e) {
				// Script methods run through reflection, which wraps their exceptions;
				// GetBaseException gives the innermost one, so the script's own message is shown
				// and the loop goes on.
				Console.WriteLine("error: " + e.GetBaseException().Message);
			}
		}
	}
	
	public static void Avvia () {
		Engine.levels["menu"] = CostruisciMenu;
		Engine.levels["game"] = CostruisciGioco;
		Engine.Load("menu");
	}
	
	/// <summary>
	/// click TEXTURE, send OBJECT MESSAGE, axis NAME VALUE, hit OBJECT OTHER, frame [N], show OBJECT.
	/// </summary>
	public static void Esegui (string riga) {
		// Words are split on single spaces, so two spaces in a row give an empty word; a blank
		// line gives one empty word and is ignored, and too few words throw an index error that
		// Main reports.
		string[] p = riga.Trim().Split(' ');
		string resto = string.Join(" ", p.Skip(1));
		switch(p[0]) {
			// Only the next OnGUI pass can answer this; the end of that frame clears it, so a
			// click must be followed by a frame.
			case "click": Engine.click = resto; break;
			// Every word between the first and the last is the object's name, so names with spaces
			// work here; the last word is the message.
			case "send": GameObject.Find(string.Join(" ", p.Skip(1).Take(p.Length - 2))).SendMessage(p[p.Length - 1]); break;
			case "axis": Input.axes[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture); break;
			// Each name here must be a single word, unlike send and show.
			case "hit": Engine.Hit(GameObject.Find(p[1]), GameObject.Find(p[2])); break;
			case "frame":
				// Without a count one frame runs; the loop stops early once a frame sets quit.
				for(int i = p.Length > 1 ? int.Parse(p[1]) : 1; i > 0 && !Engine.quit; i--) Engine.Frame();
				break;
			case "show": Mostra(GameObject.Find(resto)); break;
			case "": break;
			default: Console.WriteLine("unknown command: " + riga); break;
		}
	}
	
	static void Mostra (GameObject o) {
		Vector3 velocita = o.rigidbody == null ? Vector3.zero : o.rigidbody.velocity;
		Console.WriteLine(o.name + " position " + o.transform.position + " euler " + o.transform.eulerAngles + " velocity " + velocita);
		foreach(MonoBehaviour s in o.GetComponents<MonoBehaviour>()) {
			// Only public fields of type float, int or bool are printed, as name=value.
			IEnumerable<FieldInfo> campi = s.GetType().GetFields().Where(f => f.FieldType == typeof(float) || f.FieldType == typeof(int) || f.FieldType == typeof(bool));
			Console.WriteLine(s.GetType().Name + " " + string.Join(" ", campi.Select(f => f.Name + "=" + f.GetValue(s))));
		}
	}
	
	public static void CostruisciMenu () {
		StartGUI menu = Oggetto<StartGUI>("Main Camera");
		Prepara();
		// Set after Prepara, because Prepara is what gives the logo field its placeholder texture.
		menu.logoWan.width = 400;
	}
	
	public static void CostruisciGioco () {
		// Prefab templates, kept out of the scene and handed to the scripts' fields of the same name.
		foreach(string nome in new string[] { "fiammata", "fumo", "fuoco", "distruzioneEsplosione", "cerchioDiStelle", "oggettoCloneCollisione" }) {
			// Modello takes each of these out of the scene, so they never start or update, and
			// records it under this name for Prepara.
			Modello(Oggetto<Renderer>(nome));
		}
		GameObject palazzo1 = Modello(Oggetto<Rigidbody>("palazzo1", typeof(Collider))).gameObject;
		GameObject palazzo2 = Modello(Oggetto<Rigidbody>("palazzo2", typeof(Collider))).gameObject;
		
		// Fields set on a template carry into every copy, since Instantiate clones each
		// component's fields.
		sparoController sparo = Modello(Oggetto<sparoController>("sparo", typeof(Rigidbody), typeof(AudioSource), typeof(Collider)));
		sparo.nomeOggettoDaSeguire = "palazzo";
		sparo.nomeRobotCheSpara = "robotone";
		sparo.tempoDiVita = 2;
		
		ballShadowController ombra = Modello(Oggetto<ballShadowController>("oggettoSciaOmbra", typeof(AudioSource), typeof(Collider)));
		ombra.nomeOggettoDaSeguire = "palazzo";
		ombra.nomeRobotCheSpara = "robotone";
		ombra.tempoDiVita = 1;
		
		// The scene.
		GestioneCamera telecamera = Oggetto<GestioneCamera>("Main Camera", typeof(Camera));
		telecamera.transform.position = new Vector3(0, 30, 0);
		telecamera.tempoDelLivello = 60;
		
		WorldGenerator mondo = Oggetto<WorldGenerator>("mondo");
		mondo.Xoggetti = new float[] { -30, 0, 30 };
		mondo.Yoggetti = new float[] { 5, 8 };
		mondo.Zoggetti = new float[] { -30, -10, 10, 30 };
		mondo.XMIN = -50;
		mondo.XMAX = 50;
		mondo.ZMIN = -50;
		mondo.ZMAX = 50;
		mondo.materiali_del_confine = new Material[] { new Material { name = "confine1" }, new Material { name = "confine2" } };
		mondo.costruzioniDaPiazzare = new GameObject[] { palazzo1, palazzo2 };
		
		Oggetto<Renderer>("terra", typeof(Collider));
		for(int i = 1; i <= 4; i++) Oggetto<Collider>("bordo" + i);
		foreach(string tasto in new string[] { "UP", "DOWN", "LEFT", "RIGHT", "FIRE" }) Oggetto<GestioneTouchButton>("GUIbutton" + tasto);
		
		carController robotone = Oggetto<carController>("robotone", typeof(Rigidbody), typeof(AudioSource), typeof(Collider));
		robotone.transform.position = new Vector3(0, 12, -40);
		robotone.forza = 5000;
		robotone.velocitaRotazione = 900;
		robotone.forzaSparo = 20;
		robotone.altezzaFissa = 2;
		robotone.distanzaDallaCamera = 10;
		robotone.spintaVersoIlBasso = 10;
		robotone.nomePavimento = "terra";
		// motore sits 2 behind the vehicle and boccaDelCannone 2 ahead, as children that keep
		// their offsets when it turns.
		Figlio("motore", robotone, -2);
		Figlio("boccaDelCannone", robotone, 2);
		
		mainBallController palla = Oggetto<mainBallController>("palla", typeof(Rigidbody), typeof(AudioSource), typeof(Collider));
		palla.transform.position = new Vector3(0, 1, 0);
		palla.forza = 1000;
		palla.distanzaDallaCamera = 20;
		
		enemyController nemico = Oggetto<enemyController>("nemico", typeof(Rigidbody), typeof(AudioSource), typeof(Collider));
		nemico.transform.position = new Vector3(40, 2, 40);
		nemico.forza = 1000;
		nemico.spintaVersoIlBasso = 10;
		nemico.nomeOggettoDaSeguire = "robotone";
		
		enemyCarController macchina = Oggetto<enemyCarController>("macchinaNemica", typeof(Rigidbody), typeof(Collider));
		macchina.transform.position = new Vector3(-40, 2, 40);
		macchina.forza = 1000;
		macchina.nomeOggettoDaSeguire = "robotone";
		
		ballEnemyController pallaNemica = Oggetto<ballEnemyController>("pallaNemica", typeof(Rigidbody), typeof(Renderer), typeof(Collider));
		pallaNemica.transform.position = new Vector3(20, 10, 0);
		pallaNemica.nomeOggettoDaSeguire = "palazzo";
		pallaNemica.nomeRobotCheSpara = "robotone";
		pallaNemica.tempoDiVita = 10;
		pallaNemica.spintaVerticale = -10;
		
		// Runs last so that every script and template above exists when fields are filled.
		Prepara();
	}
	
	static T Oggetto<T> (string nome, params Type[] altri) where T : Component {
		// GameObject's constructor adds a Transform and the listed types and puts the object in
		// the scene; T is added last.
		return new GameObject(nome, altri).AddComponent<T>();
	}
	
	static T Modello<T> (T c) where T : Component {
		// Kept alive but out of the scene, so Find cannot see it and no frame calls its scripts.
		Engine.scene.Remove(c.gameObject);
		modelli[c.name] = c.gameObject;
		return c;
	}
	
	static void Figlio (string nome, Component padre, float avanti) {
		Transform figlio = new GameObject(nome).transform;
		figlio.parent = padre.transform;
		// Set after parent, so the world position becomes a local offset; the offset is along
		// world z, the parent's forward while it still faces +z as built.
		figlio.position = padre.transform.position + new Vector3(0, 0, avanti);
	}
	
	/// <summary>
	/// Gives every script's empty texture, clip and font field a blank placeholder named after the
	/// field, and every prefab field the template of that name.
	/// </summary>
	static void Prepara () {
		// Templates are walked too, so copies made from them during play carry filled fields.
		foreach(MonoBehaviour s in modelli.Values.Concat(Engine.scene).SelectMany(o => o.GetComponents<MonoBehaviour>())) {
			foreach(FieldInfo f in s.GetType().GetFields()) {
				if(f.FieldType == typeof(Texture) || f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Font)) {
					// Every field of exactly one of these types gets a new placeholder, whatever
					// it held; a field typed as a subclass is skipped.
					UnityEngine.Object segnaposto = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
					segnaposto.name = f.Name;
					f.SetValue(s, segnaposto);
				}
				else if(f.FieldType == typeof(GameObject) && modelli.ContainsKey(f.Name)) {
					f.SetValue(s, modelli[f.Name]);
				}
			}
		}
		// Emptied so that templates of one build are never handed to fields in a later one.
		modelli.Clear();
	}
}
