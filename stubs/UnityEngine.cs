// Plain stand-in for the Unity engine (UnityEngine), which is the host and is not rebuilt: only the
// members that the game's scripts call, and those that the start and the tests need to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using StbImageSharp;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destruido;

		/// <summary>
		/// As in the engine, a destroyed object compares equal to null.
		/// </summary>
		public static bool operator == (Object a, Object b)
		{
			return Vivo (a) && Vivo (b) ? ReferenceEquals (a, b) : !Vivo (a) && !Vivo (b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		static bool Vivo (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destruido;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return Motor.objetos.Where (g => g.activeInHierarchy).SelectMany (g => g.componentes).OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// This stub marks any object, child or root, as kept across loads, while Unity applies
		/// DontDestroyOnLoad only to root objects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad (Object objeto)
		{
			(objeto is Component c ? c.gameObject : (GameObject)objeto).conservar = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> componentes = new List<Component> ();
		internal bool conservar;
		bool activo = true;

		public GameObject (string nombre)
		{
			name = nombre;
			Motor.objetos.Add (this);
			AddComponent<Transform> ();
		}

		public Transform transform { get { return (Transform)componentes [0]; } }

		public bool activeSelf { get { return activo; } }

		public bool activeInHierarchy { get { return activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal bool conservado { get { return conservar || (transform.parent != null && transform.parent.gameObject.conservado); } }

		internal bool DesciendeDe (GameObject otro)
		{
			return this == otro || (transform.parent != null && transform.parent.gameObject.DesciendeDe (otro));
		}

		/// <summary>
		/// Sends OnEnable or OnDisable to the scripts of this object and of its children whose state
		/// in the hierarchy changes.
		/// </summary>
		public void SetActive (bool valor)
		{
			List<GameObject> rama = Motor.objetos.Where (g => g.DesciendeDe (this)).ToList ();
			List<bool> antes = rama.Select (g => g.activeInHierarchy).ToList ();
			activo = valor;
			for (int i = 0; i < rama.Count; i++) {
				if (antes [i] != rama [i].activeInHierarchy) {
					foreach (MonoBehaviour m in rama [i].componentes.OfType<MonoBehaviour> ().ToList ()) {
						Motor.Activar (m, valor);
					}
				}
			}
		}

		public T GetComponent<T> ()
		{
			return componentes.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type tipo)
		{
			Component c = (Component)Activator.CreateInstance (tipo);
			c.gameObject = this;
			componentes.Add (c);
			if (!Motor.construyendo && c is MonoBehaviour m && activeInHierarchy) {
				Motor.Activar (m, true);
			}
			return c;
		}

		public void SendMessage (string metodo, object valor = null)
		{
			foreach (MonoBehaviour m in componentes.OfType<MonoBehaviour> ().ToList ()) {
				Motor.Mensaje (m, metodo, valor);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Transform parent;

		/// <summary>
		/// Position is stored in world space, so moving a parent leaves its children in place, and
		/// localPosition only subtracts the parent's position; Unity also applies the parent's
		/// rotation and scale.
		/// </summary>
		public Vector3 localPosition {
			get { return parent == null ? position : position - parent.position; }
			set { position = parent == null ? value : parent.position + value; }
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing enabled in this stub is a plain field write and calls no OnEnable or OnDisable,
		/// unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool despierto;
		internal bool iniciado;

		public void StartCoroutine (IEnumerator rutina)
		{
			Motor.EmpezarRutina (this, rutina);
		}

		public void StopAllCoroutines ()
		{
			Motor.PararRutinas (this);
		}

		public static void print (object mensaje)
		{
			Debug.Log (mensaje);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f)
		{
			return new Vector3 (a.x * f, a.y * f, a.z * f);
		}

		/// <summary>
		/// Components print with the default float format, giving (7, 3, -10), while Unity prints a
		/// fixed number of decimals.
		/// </summary>
		public override string ToString ()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute (float altura = 8f)
		{
		}
	}

	public class WaitForSeconds
	{
		public float segundos;

		public WaitForSeconds (float segundos)
		{
			this.segundos = segundos;
		}
	}

	/// <summary>
	/// Int and string values. As in the engine, an int read of a string key gives the default. The
	/// start keeps them in a file between runs.
	/// </summary>
	public static class PlayerPrefs
	{
		public class Datos
		{
			public Dictionary<string, int> enteros { get; set; } = new Dictionary<string, int> ();
			public Dictionary<string, string> cadenas { get; set; } = new Dictionary<string, string> ();
		}

		internal static Datos datos = new Datos ();
		static string fichero;

		public static int GetInt (string clave, int porDefecto = 0)
		{
			return datos.enteros.TryGetValue (clave, out int valor) ? valor : porDefecto;
		}

		public static string GetString (string clave, string porDefecto = "")
		{
			return datos.cadenas.TryGetValue (clave, out string valor) ? valor : porDefecto;
		}

		public static void SetInt (string clave, int valor)
		{
			datos.cadenas.Remove (clave);
			datos.enteros [clave] = valor;
		}

		public static void SetString (string clave, string valor)
		{
			datos.enteros.Remove (clave);
			datos.cadenas [clave] = valor;
		}

		public static bool HasKey (string clave)
		{
			return datos.enteros.ContainsKey (clave) || datos.cadenas.ContainsKey (clave);
		}

		public static void Save ()
		{
			// Until Cargar names a file, Save in this stub writes nothing, whereas Unity always
			// writes to its platform storage.
			if (fichero != null) {
				File.WriteAllText (fichero, JsonSerializer.Serialize (datos));
			}
		}

		/// <summary>
		/// Reads the values that an earlier run saved to this file, and saves there from now on.
		/// </summary>
		public static void Cargar (string ruta)
		{
			fichero = ruta;
			datos = File.Exists (ruta) ? JsonSerializer.Deserialize<Datos> (File.ReadAllText (ruta)) : new Datos ();
		}
	}

	public static class Debug
	{
		public static void Log (object mensaje)
		{
			Console.WriteLine (mensaje);
		}

		public static void LogWarning (object mensaje)
		{
			Console.WriteLine ("Warning: " + mensaje);
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static HashSet<KeyCode> teclas = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode tecla)
		{
			return teclas.Contains (tecla);
		}

		/// <summary>
		/// The key counts as pressed during the next frame.
		/// </summary>
		public static void PulsarTecla (KeyCode tecla)
		{
			teclas.Add (tecla);
		}
	}

	public static class Application
	{
		public static bool saliendo;

		public static void OpenURL (string url)
		{
			Console.WriteLine ("[OpenURL] " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("[Quit]");
			// Quit here only prints and sets this flag, and the program keeps running; in a Unity
			// player it ends the application.
			saliendo = true;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// This stub returns the first Camera on an active object with no check for the MainCamera
		/// tag, which Unity requires.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera> (); } }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake;
		public bool loop;
		public bool isPlaying;

		public void Play ()
		{
			PlayDelayed (0f);
		}

		/// <summary>
		/// A looping source is heard until it stops, so its start and its stop are printed.
		/// </summary>
		public void PlayDelayed (float retraso)
		{
			// The delay is ignored, and isPlaying, which Unity makes read-only, stays true until
			// Stop, even with no clip.
			isPlaying = true;
			if (loop) {
				Debug.Log ("[audio] play " + clip?.name);
			}
		}

		public void Stop ()
		{
			if (loop && isPlaying) {
				Debug.Log ("[audio] stop " + clip?.name);
			}
			isPlaying = false;
		}
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class MeshRenderer : Component
	{
		public int sortingOrder;
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;

		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Rect rect;

		public static Sprite Create (Texture2D textura, Rect rectangulo, Vector2 pivote)
		{
			return new Sprite { rect = rectangulo };
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>
	/// Loads a text asset from the Resources folder beside the program.
	/// </summary>
	public static class Resources
	{
		public static T Load<T> (string ruta) where T : TextAsset, new()
		{
			return new T { text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Resources", ruta + ".txt")) };
		}
	}

	/// <summary>
	/// A real HTTP download, polled through isDone; error holds the reason of a failure.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient cliente = new HttpClient ();
		volatile bool terminado;
		byte[] bytes;

		public string error;

		public WWW (string url)
		{
			Descargar (url);
		}

		async void Descargar (string url)
		{
			try {
				HttpResponseMessage respuesta = await cliente.GetAsync (url);
				if (respuesta.IsSuccessStatusCode) {
					bytes = await respuesta.Content.ReadAsByteArrayAsync ();
				} else {
					error = (int)respuesta.StatusCode + " " + respuesta.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			}
			terminado = true;
		}

		public bool isDone { get { return terminado; } }

		public string text { get { return Encoding.UTF8.GetString (bytes ?? new byte[0]); } }

		/// <summary>
		/// Data that is not an image gives an 8 x 8 texture, as in the engine.
		/// </summary>
		public Texture2D texture {
			get {
				ImageInfo? info = ImageInfo.FromStream (new MemoryStream (bytes));
				return info == null ? new Texture2D (8, 8) : new Texture2D (info.Value.Width, info.Value.Height);
			}
		}
	}
}
