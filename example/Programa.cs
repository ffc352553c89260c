// The start: it does the engine's part on the engine stand-in. It builds each scene in code from the
// game's classes, as its scene file would, runs the frames on the clock and turns the commands typed
// on standard input into a player's taps and keys.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Programa
{
	/// <summary>
	/// Settings that Iniciar fills from the defaults and the arguments; Construir reads the server
	/// addresses from it when it builds scenes 0 and 1.
	/// </summary>
	static Dictionary<string, string> ajustes;
	/// <summary>
	/// Every object that Objeto makes, by name, across scenes; Ejecutar finds its target here, and
	/// a lookup that yields null counts as missing.
	/// </summary>
	public static Dictionary<string, GameObject> objetos = new Dictionary<string, GameObject> ();
	/// <summary>
	/// Engine time before which Main takes no new command; the "esperar" command sets it, and
	/// frames keep running meanwhile.
	/// </summary>
	static float esperarHasta;

	public static void Main (string[] args)
	{
		// Iniciar only asks for scene 0; Motor.Fotograma builds it at the start of the first
		// frame.
		Iniciar (args);
		BlockingCollection<string> ordenes = new BlockingCollection<string> ();
		// ReadLine blocks, so a background thread reads the lines and queues them, and the frame
		// loop never waits for input; when input ends it queues "salir", which stops the loop.
		new Thread (() => {
			string linea;
			while ((linea = Console.ReadLine ()) != null) {
				ordenes.Add (linea);
			}
			ordenes.Add ("salir");
		}) { IsBackground = true }.Start ();
		Stopwatch reloj = Stopwatch.StartNew ();
		while (!Application.saliendo) {
			// TryTake does not block, so at most one command runs per frame, and none while an
			// "esperar" is pending.
			if (Motor.tiempo >= esperarHasta && ordenes.TryTake (out string orden)) {
				Ejecutar (orden);
			}
			Thread.Sleep (16);
			// The frame length is real elapsed time minus engine time, which keeps Motor.tiempo on
			// the wall clock: at tiempo 1.000 and 1.017 s elapsed, the frame is 0.017 s.
			Motor.Fotograma ((float)reloj.Elapsed.TotalSeconds - Motor.tiempo);
		}
		// OnApplicationQuit goes out before PlayerPrefs.Save, so values that the scripts set on
		// quitting are saved too.
		Motor.Enviar ("OnApplicationQuit");
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Arguments are clave=valor: urlFichero1, urlFichero2, hostFecha (the servers that the scene
	/// names) and prefs (the file that keeps PlayerPrefs between runs).
	/// </summary>
	public static void Iniciar (params string[] args)
	{
		ajustes = new Dictionary<string, string> {
			{ "urlFichero1", "http://127.0.0.1:8000/configuracion.txt" },
			{ "urlFichero2", "http://127.0.0.1:8000/configuracion2.txt" },
			{ "hostFecha", "http://127.0.0.1:8000/" },
			{ "prefs", "playerprefs.json" }
		};
		foreach (string a in args) {
			ajustes [a.Substring (0, a.IndexOf ('='))] = a.Substring (a.IndexOf ('=') + 1);
		}
		// Prefs are loaded before the first scene loads, so the preload scene sees the stored
		// values.
		PlayerPrefs.Cargar (ajustes ["prefs"]);
		// Build indices: 0 Precarga, 1 PGMenu, 2 to 8 Opcion0 to Opcion6, matching how Construir
		// handles each index and what LoadScene by name looks up.
		SceneManager.nombres = new[] { "Precarga", "PGMenu" }.Concat (Enumerable.Range (0, 7).Select (i => "Opcion" + i)).ToArray ();
		SceneManager.construir = Construir;
		SceneManager.LoadScene (0);
	}

	public static void Ejecutar (string orden)
	{
		// Empty entries are dropped, so repeated spaces do not shift the words; p[1] is the
		// object's name for clic, boton and ver.
		string[] p = orden.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject objeto = p.Length > 1 && objetos.TryGetValue (p [1], out GameObject g) && g != null ? g : null;
		// An empty line, or clic, boton or ver with no usable object, prints "no such object" and
		// does nothing else.
		if (p.Length == 0 || (objeto == null && (p [0] == "clic" || p [0] == "boton" || p [0] == "ver"))) {
			Console.WriteLine ("no such object");
		} else if (p [0] == "clic") {
			// Both messages are sent, so a script that reacts to the press or to the release sees
			// a whole tap.
			objeto.SendMessage ("OnMouseDown");
			objeto.SendMessage ("OnMouseUp");
		} else if (p [0] == "boton") {
			// "boton name Method 3" sends Method with the int 3; with no fourth word the method
			// gets no argument.
			objeto.SendMessage (p [2], p.Length > 3 ? int.Parse (p [3]) : null);
		} else if (p [0] == "tecla") {
			// The word must be a KeyCode name, such as Escape; Motor.Fotograma clears Input.teclas
			// at the end of each frame.
			Input.PulsarTecla (Enum.Parse<KeyCode> (p [1]));
		} else if (p [0] == "luz") {
			// Invariant culture, so "0.5" parses the same whatever the machine's locale.
			Plugin<Sensor>.Instance.Lectura (float.Parse (p [1], CultureInfo.InvariantCulture));
		} else if (p [0] == "esperar") {
			// "esperar 2" typed at tiempo 10 holds the next command until tiempo reaches 12.
			esperarHasta = Motor.tiempo + float.Parse (p [1], CultureInfo.InvariantCulture);
		} else if (p [0] == "ver") {
			Text texto = objeto.GetComponent<Text> ();
			Image imagen = objeto.GetComponent<Image> ();
			// The text comes from a Text component, or else from a TextMesh; the image part
			// appears only when there is an Image.
			Console.WriteLine (objeto.name + ": active " + objeto.activeInHierarchy + ", text " + (texto != null ? texto.text : objeto.GetComponent<TextMesh> ()?.text)
				+ ", scale " + objeto.transform.localScale + ", position " + objeto.transform.position
				+ (imagen != null ? ", image enabled " + imagen.enabled + ", fill " + imagen.fillAmount : ""));
		} else if (p [0] == "pref") {
			// Falls back to the int value, so keys that are stored with SetInt also print their
			// number.
			Console.WriteLine (p [1] + " = " + PlayerPrefs.GetString (p [1], PlayerPrefs.GetInt (p [1]).ToString ()));
		} else if (p [0] == "salir") {
			// Main leaves its loop after the frame that is running.
			Application.saliendo = true;
		} else {
			Console.WriteLine ("commands: clic, boton, tecla, luz, esperar, ver, pref, salir");
		}
	}

	/// <summary>
	/// Motor.CargarEscena calls this; index 0 is the preload, 1 the menu, and every other index an
	/// option scene.
	/// </summary>
	static void Construir (int escena)
	{
		if (escena == 0) {
			// These values stand where a scene file would hold the component's settings.
			Componente<PG_Manager_Preload> ("Precarga", p => {
				p.urlFichero1 = ajustes ["urlFichero1"];
				p.urlFichero2 = ajustes ["urlFichero2"];
				p.urlAplicacion = "http://127.0.0.1:8000/tienda?id=vision";
				p.urlPoliticaPrivacidad = "http://127.0.0.1:8000/politica";
				p.diasParaDesbloquearCandadosFuncionalidades = 5;
				p.file_MonedasRequeridasOpcion_2 = "300";
				p.file_MonedasRequeridasOpcion_5 = p.file_MonedasRequeridasOpcion_6 = "5000";
				p.file_TipoRequerimientoOpcion_3 = "2";
				p.file_NivelRequeridoOpcion_3 = "1";
				p.file_TipoRequerimientoOpcion_4 = "6";
				p.file_NumeroDiasOpcion_4 = "7";
				// One array object is shared by the three fields, so a change to one element shows
				// in all three.
				p.file_Opcion_1_Candado = p.file_Opcion_2_Candado = p.file_Opcion_3_Candado = new[] { 1, 1, 1, 1, 0, 0, 0, 0, 0 };
				p.file_Opcion_4_Candado = p.file_Opcion_5_Candado = p.file_Opcion_6_Candado = new[] { 1, 1, 1, 1, 0, 0, 0, 0, 0 };
			});
			Componente<PG_Control_Audio_Efectos> ("Audio", a => {
				// Eleven named clips, indices 0 to 10; Animar plays 1 on opening a message and 2
				// on closing it.
				a.efectoSonido = Enumerable.Range (0, 11).Select (i => new AudioClip { name = "efecto" + i }).ToArray ();
				a.musicaDeFondo = new[] { new AudioClip { name = "musica" } };
			});
			PG_Manager_Mensajes mensajes = Componente<PG_Manager_Mensajes> ("Mensajes", m => {
				// Zone i sits at x = 20·(i−1): zone 0 at −20, zone 1 at 0, zone 6 at 100; zone 1
				// matches the menu camera and zonaDestinoCamara 1.
				m.zonasCamara = Enumerable.Range (0, 7).Select (i => new Vector3 (20f * (i - 1), 0f, -10f)).ToArray ();
			});
			// Componente has given every empty GameObject field a placeholder by now; hiding them
			// all starts every panel, CargandoEscena too, closed.
			foreach (FieldInfo f in typeof(PG_Manager_Mensajes).GetFields ().Where (f => f.FieldType == typeof(GameObject))) {
				((GameObject)f.GetValue (mensajes)).SetActive (false);
			}
			Componente<PG_Manager_Traducciones> ("Traducciones");
		} else if (escena == 1) {
			Componente<PG_ManagerEscena> ("Escena");
			Componente<Camera> ("Camara").transform.position = new Vector3 (0f, 0f, -10f);
			for (int i = 1; i <= 6; i++) {
				int opcion = i;
				Componente<PG_Boton_Elegir_Opcion> ("opcion" + i, b => {
					b.varOpcionElegida = opcion;
					b.irArriba = opcion == 2;
					b.irAbajo = opcion == 3;
				});
			}
			// Same name, so Objeto returns the one object and the Text and the counter share it.
			Componente<Text> ("Monedas");
			Componente<PG_ContadorDeMonedas> ("Monedas", c => {
				// The lock fields point at the six option buttons, so they are not empty and get
				// no placeholders.
				c.candado1 = objetos ["opcion1"];
				c.candado2 = objetos ["opcion2"];
				c.candado3 = objetos ["opcion3"];
				c.candado4 = objetos ["opcion4"];
				c.candado5 = objetos ["opcion5"];
				c.candado6 = objetos ["opcion6"];
			});
			foreach (PG_Control_Botones_General.tipoDeBoton tipo in Enum.GetValues<PG_Control_Botones_General.tipoDeBoton> ()) {
				Componente<PG_Control_Botones_General> (tipo.ToString (), b => {
					b.tipoBoton = tipo;
					b.escenaPorNombre = true;
					b.nombreEscenaAbrir = "PGMenu";
					b.moverCamaraAZona = true;
					b.zonaDestinoCamara = 1;
					// Only the privacy-policy button closes the current message and reopens the
					// previous one.
					b.cerrarMensajeActual = b.alCerrarAbrirMensajeAnterior = tipo == PG_Control_Botones_General.tipoDeBoton.botonMensajePolitica;
				});
			}
			Componente<PG_ConfiguradorBotonesAudio> ("botonMusica", b => b.tipoMusica = true);
			Componente<PG_ConfiguradorBotonesAudio> ("botonAudio", b => b.tipoAudio = true);
			foreach (PG_Escribir_Cantidades.enumTipoCantidad tipo in Enum.GetValues<PG_Escribir_Cantidades.enumTipoCantidad> ()) {
				Componente<Text> (tipo.ToString ());
				Componente<PG_Escribir_Cantidades> (tipo.ToString (), c => c.tipoCantidad = tipo);
			}
			Componente<PG_Control_Fecha_Internet> ("Fecha", f => f.hosts = new[] { ajustes ["hostFecha"] });
		} else {
			Componente<PG_ManagerEscena> ("Escena");
			Componente<Text> ("Monedas");
			Componente<PG_ContadorDeMonedas> ("Monedas");
			PG_Opciones_Visiones_Control o = Componente<PG_Opciones_Visiones_Control> ("Opciones", c => {
				// Scene 2 gives option 0, scene 8 option 6.
				c.numeroOpcionEscena = escena - 2;
				// Nine images, Opciones.candado1 to Opciones.candado9, are made as children of the
				// options object and added to objetos like any other.
				c.candado = Enumerable.Range (1, 9).Select (i => Componente<Image> ("Opciones.candado" + i, null, c.transform)).ToArray ();
			});
			o.iconoZoomDigitalMas.AddComponent<Button> ();
			o.iconoZoomDigitalMenos.AddComponent<Button> ();
			// These panels start hidden, as the preload panels do.
			foreach (GameObject panel in new[] { o.panelVideoRecompensa, o.panelVideoRecompensaNoDisponible, o.panelVideoFinalizadoDesbloqueoOpcion, o.panelVideoFinalizadoMonedasGanadas, o.panelSalir }) {
				panel.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Adds the component to the object of that name, made if missing; after ajustar, each field
	/// that a scene would link and that is still empty gets a blank placeholder object, a child
	/// named owner.field.
	/// </summary>
	static T Componente<T> (string nombre, Action<T> ajustar = null, Transform padre = null) where T : Component
	{
		GameObject objeto = Objeto (nombre, padre);
		T componente = objeto.AddComponent<T> ();
		ajustar?.Invoke (componente);
		// Only public fields that are still null: those set by ajustar are kept.
		foreach (FieldInfo f in typeof(T).GetFields ().Where (f => f.GetValue (componente) == null)) {
			if (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom (f.FieldType)) {
				GameObject enlace = Objeto (nombre + "." + f.Name, objeto.transform);
				// A GameObject field gets the placeholder itself, a Transform field its transform,
				// and any other component field a new component of that type; field panelSalir on
				// Opciones gives child Opciones.panelSalir.
				f.SetValue (componente, f.FieldType == typeof(GameObject) ? enlace : f.FieldType == typeof(Transform) ? enlace.transform : enlace.AddComponent (f.FieldType));
				// A TextMesh placeholder also gets a MeshRenderer.
				if (f.FieldType == typeof(TextMesh)) {
					enlace.AddComponent<MeshRenderer> ();
				}
			}
		}
		return componente;
	}

	static GameObject Objeto (string nombre, Transform padre)
	{
		// A name already in objetos gives back that object, and padre then has no effect; a new
		// object is made only when the name is missing or its entry is null.
		if (!objetos.TryGetValue (nombre, out GameObject objeto) || objeto == null) {
			objeto = objetos [nombre] = new GameObject (nombre);
			objeto.transform.parent = padre;
		}
		return objeto;
	}
}
