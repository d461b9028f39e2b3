/*
 * Drives the host's menu and game through Host.Esegui with the same commands a console user types,
 * and checks the scene, script fields and the text written to Console. Each test gets a new
 * instance, whose constructor resets the shared static state and loads the menu again; Gioca then
 * clicks through to the game. Objects are looked up by name, so copies are found as "name(Clone)".
 * A frame is 0.02 s, so 50 frames make one second.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in holds one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's own scenes, driven with the host's commands: one test a job, then the rules they rest on.
/// </summary>
public class GiocoTests {
	
	/// <summary>
	/// Collects the engine's load, instantiate, destroy and sound lines and each changed GUI pass.
	/// </summary>
	StringWriter uscita = new StringWriter();
	
	public GiocoTests () {
		// Console.SetOut is process-wide, another reason the tests run one at a time.
		Console.SetOut(uscita);
		Engine.quit = false;
		Input.axes.Clear();
		// Static fields outlive a test, so they are set back here; Time.time is not reset, which
		// invokes allow since they fall due relative to when they are made.
		WorldGenerator.level = 1;
		// Loading clears the scene, pending invokes and the started set left by the previous test.
		Host.Avvia();
	}
	
	static void Comandi (params string[] righe) {
		foreach(string riga in righe) Host.Esegui(riga);
	}
	
	/// <summary>Play from the menu; the game's scripts have started when it returns.</summary>
	static void Gioca () {
		// The first frame starts the menu, the second answers the click and loads the game at its
		// end, the third starts the game's scripts, and the fourth starts objects they made in
		// Start, because each frame lists the scripts to start before starting them.
		Comandi("frame", "click playTexture", "frame", "frame");
	}
	
	static T Di<T> (string nome) where T : Component {
		return GameObject.Find(nome).GetComponent<T>();
	}
	
	static int Quanti (string nome) {
		return Engine.scene.Count(o => o.name == nome);
	}
	
	static float Distanza (string a, string b) {
		return (GameObject.Find(a).transform.position - GameObject.Find(b).transform.position).magnitude;
	}
	
	static void Vicini (Vector3 atteso, Vector3 valore) {
		// Vectors count as equal when their difference is shorter than 0.01.
		Assert.True((atteso - valore).magnitude < 0.01f, atteso + " != " + valore);
	}
	
	[Fact]
	public void HelpEAboutSiApronoEBackTornaAllaHome () {
		StartGUI menu = Di<StartGUI>("Main Camera");
		// Each click needs a frame after it, since an unanswered click is forgotten when the frame
		// ends.
		Comandi("frame", "click helpTexture", "frame");
		Assert.True(menu.help && !menu.homePage);
		Assert.Contains("label controlsTexture", uscita.ToString());
		Comandi("click backTexture", "frame");
		Assert.True(menu.homePage && !menu.help);
		Comandi("click aboutTexture", "frame");
		Assert.True(menu.about && !menu.homePage);
		Assert.Contains("label Design: Jane Roe", uscita.ToString());
		Comandi("click backTexture", "frame");
		Assert.True(menu.homePage && !menu.about);
	}
	
	[Fact]
	public void PlayMostraIlCaricamentoECaricaIlGioco () {
		Comandi("frame", "click playTexture", "frame");
		// The loading screen is drawn in the click's frame and the level loads right after that
		// pass is written; carriage returns are dropped because WriteLine uses the platform's line
		// end.
		Assert.Contains("label loadTexture\nlabel valnevikYellow\nload level game", uscita.ToString().Replace("\r", ""));
		Assert.NotNull(GameObject.Find("robotone"));
	}
	
	[Fact]
	public void ExitChiudeIlGioco () {
		Comandi("frame", "click exitTexture", "frame");
		Assert.True(Engine.quit);
	}
	
	[Fact]
	public void IlLivelloPiazzaConfiniEPalazzi () {
		Gioca();
		Assert.Equal("confine1", Di<Renderer>("terra").material.name);
		Vicini(new Vector3(-170, 0, 0), GameObject.Find("bordo1").transform.position);
		Vicini(new Vector3(170, 0, 0), GameObject.Find("bordo2").transform.position);
		Vicini(new Vector3(0, 0, 170), GameObject.Find("bordo3").transform.position);
		Vicini(new Vector3(0, 0, -170), GameObject.Find("bordo4").transform.position);
		string[] palazzi = Engine.scene.Where(o => o.name == "palazzo1(Clone)").Select(o => o.transform.position.ToString()).ToArray();
		// Expected order runs through z within each x: (-30, 5, -30), (-30, 5, -10) … (30, 5, 30),
		// twelve places at height 5, compared as printed strings.
		string[] attesi = new float[] { -30, 0, 30 }.SelectMany(x => new float[] { -30, -10, 10, 30 }.Select(z => new Vector3(x, 5, z).ToString())).ToArray();
		Assert.Equal(attesi, palazzi);
	}
	
	[Fact]
	public void IlVeicoloGiraAvanzaConLaFiammataERestaAllAltezzaFissa () {
		Gioca();
		carController robotone = Di<carController>("robotone");
		Comandi("send GUIbuttonRIGHT OnMouseDrag", "frame");
		// One frame of RIGHT turns 18 degrees, velocitaRotazione 900 times 0.02 s; two frames of
		// LEFT then give 18 - 36 = -18, read back as 342 because eulerAngles lies in 0..360.
		Assert.Equal(18, robotone.transform.eulerAngles.y, 2);
		Comandi("send GUIbuttonLEFT OnMouseDrag", "frame", "send GUIbuttonLEFT OnMouseDrag", "frame");
		Assert.Equal(342, robotone.transform.eulerAngles.y, 2);
		
		Comandi("send GUIbuttonUP OnMouseDrag", "frame");
		Assert.False(Di<GestioneTouchButton>("GUIbuttonUP").premuto);
		Assert.Contains("instantiate fuoco(Clone) " + GameObject.Find("motore").transform.position, uscita.ToString());
		Comandi("frame");
		Vector3 v = robotone.rigidbody.velocity;
		// Only the horizontal velocity is compared: 2 along the heading of 342 degrees.
		Vicini(Quaternion.Euler(0, 342, 0) * new Vector3(0, 0, 2), new Vector3(v.x, 0, v.z));
		Comandi("send GUIbuttonDOWN OnMouseDrag", "frame", "frame");
		Assert.Equal(0, robotone.rigidbody.velocity.z, 3);
		
		// Lifted and tilted; one frame must bring it back to height 2 and leave only the 342
		// degree turn.
		robotone.transform.position = new Vector3(0, 9, 0);
		robotone.transform.rotation = Quaternion.Euler(30, 342, 40);
		Comandi("frame");
		Assert.Equal(2, robotone.transform.position.y, 2);
		Vicini(new Vector3(0, 342, 0), robotone.transform.eulerAngles);
	}
	
	[Fact]
	public void FIREFaUnSoloColpoCheLasciaLaSciaEPoiLasciaSparareAncora () {
		Gioca();
		carController robotone = Di<carController>("robotone");
		Transform bocca = GameObject.Find("boccaDelCannone").transform;
		// Turning first points the muzzle away from +z, so the velocity check also covers its
		// rotation.
		Comandi("send GUIbuttonRIGHT OnMouseDrag", "frame", "send GUIbuttonFIRE OnMouseDrag", "frame");
		Assert.Contains("instantiate sparo(Clone) " + bocca.position, uscita.ToString());
		Vicini(bocca.TransformDirection(new Vector3(0, 0, 20)), Di<Rigidbody>("sparo(Clone)").velocity);
		Assert.False(robotone.puoiSparare);
		Comandi("send GUIbuttonFIRE OnMouseDrag", "frame");
		Assert.Equal(1, Quanti("sparo(Clone)"));
		Assert.Equal(1, Quanti("oggettoSciaOmbra(Clone)"));
		Comandi("frame 9");
		Assert.Equal(1, Quanti("oggettoSciaOmbra(Clone)"));
		Comandi("frame");
		Assert.Equal(2, Quanti("oggettoSciaOmbra(Clone)"));
		
		Comandi("hit sparo(Clone) palazzo1(Clone)", "frame");
		Assert.Equal(0, Quanti("sparo(Clone)"));
		Assert.True(robotone.puoiSparare);
		
		// tempoDiVita 2 s is 100 frames: after 97 frames the shot is still there, 10 later it is
		// gone and firing is allowed again.
		Comandi("send GUIbuttonFIRE OnMouseDrag", "frame", "frame 95");
		Assert.Equal(1, Quanti("sparo(Clone)"));
		Assert.False(robotone.puoiSparare);
		Comandi("frame 10");
		Assert.Equal(0, Quanti("sparo(Clone)"));
		Assert.True(robotone.puoiSparare);
	}
	
	[Fact]
	public void LaSciaSulBersaglioDaUnSecondoEAltrimentiSvanisce () {
		Gioca();
		carController robotone = Di<carController>("robotone");
		Comandi("send GUIbuttonFIRE OnMouseDrag", "frame", "frame");
		GameObject scia = GameObject.Find("oggettoSciaOmbra(Clone)");
		Comandi("hit oggettoSciaOmbra(Clone) palazzo1(Clone)", "frame");
		// The host's 60 seconds plus one.
		Assert.Equal(61, Di<GestioneCamera>("Main Camera").tempoDelLivello);
		Assert.True(robotone.puoiSparare);
		Assert.DoesNotContain(scia, Engine.scene);
		
		Comandi("frame 10");
		scia = GameObject.Find("oggettoSciaOmbra(Clone)");
		// The trail's one second is 50 frames: present after 45, gone after 55.
		Comandi("frame 45");
		Assert.Contains(scia, Engine.scene);
		Comandi("frame 10");
		Assert.DoesNotContain(scia, Engine.scene);
	}
	
	[Fact]
	public void LaPallaNemicaSulBersaglioDaIlTempoRimastoEAttaccaUnClone () {
		Gioca();
		ballEnemyController pallaNemica = Di<ballEnemyController>("pallaNemica");
		GestioneCamera telecamera = Di<GestioneCamera>("Main Camera");
		// Cleared first, so the test can see the enemy ball's hit allow firing again.
		Di<carController>("robotone").puoiSparare = false;
		// 12.2 s in: the countdown started again at 10 s, so about 8 s are left.
		Comandi("frame 609", "hit pallaNemica palazzo1(Clone)", "frame");
		// 609 frames of 0.02 s are 12.18 s.
		Assert.Equal(60 + 8, telecamera.tempoDelLivello);
		FixedJoint giunto = Di<FixedJoint>("oggettoCloneCollisione(Clone)");
		Assert.Same(pallaNemica.rigidbody, giunto.connectedBody);
		Vicini(new Vector3(10, 10, 10), giunto.transform.localScale);
		Assert.True(Di<carController>("robotone").puoiSparare);
		Assert.DoesNotContain(pallaNemica.gameObject, Engine.scene);
	}
	
	[Fact]
	public void LeFrecceSpingonoLaPallaELaCameraLeStaSopra () {
		Gioca();
		Rigidbody palla = Di<Rigidbody>("palla");
		foreach(string asse in new string[] { "Vertical 1", "Vertical -1", "Horizontal 1", "Horizontal -1" }) {
			Vector3 prima = palla.velocity;
			// Each axis is held for one frame, then cleared for a second; over both frames the
			// velocity must change by 0.4 per axis unit, along z for Vertical and along x for
			// Horizontal.
			Comandi("axis " + asse, "frame");
			Input.axes.Clear();
			Comandi("frame");
			float verso = float.Parse(asse.Split(' ')[1]) * 0.4f;
			Vicini(asse.StartsWith("V") ? new Vector3(0, 0, verso) : new Vector3(verso, 0, 0), palla.velocity - prima);
		}
		// The camera ends 20 above the ball, the host's distanzaDallaCamera.
		Vicini(palla.transform.position + new Vector3(0, 20, 0), GameObject.Find("Main Camera").transform.position);
	}
	
	[Fact]
	public void INemiciInseguonoIlVeicolo () {
		Gioca();
		float nemico = Distanza("nemico", "robotone"), macchina = Distanza("macchinaNemica", "robotone");
		Comandi("frame 50");
		Assert.True(Distanza("nemico", "robotone") < nemico);
		Assert.True(Distanza("macchinaNemica", "robotone") < macchina);
		Assert.Equal(2, GameObject.Find("macchinaNemica").transform.position.y, 2);
		
		// A 60 degree roll gives no stars; turned over at 180 degrees, one frame makes the star
		// circle and its sound.
		GameObject.Find("nemico").transform.rotation = Quaternion.Euler(0, 0, 60);
		Comandi("frame");
		Assert.Equal(0, Quanti("cerchioDiStelle(Clone)"));
		GameObject.Find("nemico").transform.rotation = Quaternion.Euler(0, 0, 180);
		Comandi("frame");
		Assert.Equal(1, Quanti("cerchioDiStelle(Clone)"));
		Assert.Contains("sound suonoStabilizza", uscita.ToString());
		
		Comandi("hit macchinaNemica bordo1", "frame");
		Assert.Null(GameObject.Find("macchinaNemica"));
	}
	
	[Fact]
	public void LaFiammataSvanisceDopoIlSuoTempo () {
		Gioca();
		// No frame runs before the check, since Instantiate puts the flame in the scene at once.
		Comandi("hit macchinaNemica terra");
		GameObject fiammata = GameObject.Find("fiammata(Clone)");
		Assert.NotNull(fiammata.GetComponent<TimedObjectDestructor>());
		Comandi("frame 45");
		Assert.Contains(fiammata, Engine.scene);
		Comandi("frame 10");
		Assert.DoesNotContain(fiammata, Engine.scene);
	}
	
	[Fact]
	public void IlLivelloScegliePerOgniArrayLaVoceLevelMenoUno () {
		// Set before Gioca so the build reads it; the constructor sets it back to 1 for the other
		// tests.
		WorldGenerator.level = 2;
		Gioca();
		Assert.Equal("confine2", Di<Renderer>("terra").material.name);
		Assert.Equal(0, Quanti("palazzo1(Clone)"));
		Assert.All(Engine.scene.Where(o => o.name == "palazzo2(Clone)"), o => Assert.Equal(8, o.transform.position.y));
		// Level 2 takes the second entry of each array: material confine2, height 8 and palazzo2.
		Assert.Equal(12, Quanti("palazzo2(Clone)"));
	}
	
	[Fact]
	public void ColpireCioCheNonEIlBersaglioFaSoloLaFiammata () {
		Gioca();
		carController robotone = Di<carController>("robotone");
		Comandi("send GUIbuttonFIRE OnMouseDrag", "frame", "frame");
		// Three hits on a border in one frame: each makes a flame, and none removes its object,
		// adds time, attaches a clone or allows firing again.
		Comandi("hit sparo(Clone) bordo1", "hit oggettoSciaOmbra(Clone) bordo1", "hit pallaNemica bordo1", "frame");
		Assert.Equal(3, Quanti("fiammata(Clone)"));
		Assert.Equal(1, Quanti("sparo(Clone)"));
		Assert.Equal(1, Quanti("oggettoSciaOmbra(Clone)"));
		Assert.Equal(0, Quanti("oggettoCloneCollisione(Clone)"));
		Assert.Equal(60, Di<GestioneCamera>("Main Camera").tempoDelLivello);
		Assert.False(robotone.puoiSparare);
	}
}
