// Stand-in for the Unity engine's player loop and scene loading (UnityEngine.SceneManagement): it
// loads the scene that the start builds, runs the frames, the coroutines and the tweens, and sends
// the scripts the engine's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Motor
	{
		class Rutina
		{
			public MonoBehaviour duenio;
			public IEnumerator pasos;
			public float hasta;
			public int fotograma;
			public bool parada;
		}

		internal static List<GameObject> objetos = new List<GameObject> ();
		static List<Rutina> rutinas = new List<Rutina> ();
		internal static bool construyendo;
		public static float tiempo;
		static int numeroFotograma;

		/// <summary>
		/// One frame: the scene asked for during the last frame is loaded, then Start, Update, the
		/// coroutines and the tweens run.
		/// </summary>
		public static void Fotograma (float segundos)
		{
			if (SceneManager.pendiente != null) {
				CargarEscena ();
			}
			numeroFotograma++;
			tiempo += segundos;
			foreach (MonoBehaviour m in Activos ().Where (m => !m.iniciado)) {
				m.iniciado = true;
				Mensaje (m, "Start");
			}
			foreach (MonoBehaviour m in Activos ()) {
				Mensaje (m, "Update");
			}
			foreach (Rutina r in rutinas.ToList ()) {
				if (r.parada || r.fotograma == numeroFotograma || tiempo < r.hasta) {
					continue;
				}
				if (r.duenio == null || !r.duenio.gameObject.activeInHierarchy) {
					rutinas.Remove (r);
				} else {
					Avanzar (r);
				}
			}
			LeanTween.Actualizar (segundos);
			Input.teclas.Clear ();
		}

		/// <summary>
		/// Sends a message (OnApplicationQuit, OnApplicationPause) to every script that runs.
		/// </summary>
		public static void Enviar (string metodo, object valor = null)
		{
			foreach (MonoBehaviour m in Activos ()) {
				Mensaje (m, metodo, valor);
			}
		}

		static List<MonoBehaviour> Activos ()
		{
			return objetos.Where (g => g.activeInHierarchy).SelectMany (g => g.componentes).OfType<MonoBehaviour> ().Where (m => m.enabled).ToList ();
		}

		static void CargarEscena ()
		{
			int indice = SceneManager.pendiente.Value;
			SceneManager.pendiente = null;
			Destruir (g => !g.conservado);
			SceneManager.activa = new Scene { buildIndex = indice };
			Debug.Log ("[scene] " + indice + " " + SceneManager.nombres [indice]);
			int desde = objetos.Count;
			construyendo = true;
			SceneManager.construir (indice);
			construyendo = false;
			foreach (GameObject g in objetos.Skip (desde).Where (g => g.activeInHierarchy).ToList ()) {
				g.componentes.OfType<MonoBehaviour> ().ToList ().ForEach (m => Activar (m, true));
			}
		}

		static void Destruir (Func<GameObject, bool> cuales)
		{
			foreach (GameObject g in objetos.Where (cuales).ToList ()) {
				if (g.activeInHierarchy) {
					g.componentes.OfType<MonoBehaviour> ().Where (m => m.enabled).ToList ().ForEach (m => Mensaje (m, "OnDisable"));
				}
				g.componentes.OfType<MonoBehaviour> ().Where (m => m.despierto).ToList ().ForEach (m => Mensaje (m, "OnDestroy"));
				g.destruido = true;
				g.componentes.ForEach (c => c.destruido = true);
				objetos.Remove (g);
			}
		}

		internal static void Activar (MonoBehaviour m, bool activo)
		{
			if (activo && !m.despierto) {
				m.despierto = true;
				Mensaje (m, "Awake");
			}
			if (m.enabled) {
				Mensaje (m, activo ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>
		/// Calls the method of that name, if the script has one, with the value when it takes one;
		/// as in the engine, an exception is printed and the game goes on.
		/// </summary>
		public static void Mensaje (MonoBehaviour m, string metodo, object valor = null)
		{
			MethodInfo[] metodos = m.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where (x => x.Name == metodo).ToArray ();
			MethodInfo info = metodos.FirstOrDefault (x => x.GetParameters ().Length == (valor == null ? 0 : 1)) ?? metodos.FirstOrDefault ();
			try {
				info?.Invoke (m, info.GetParameters ().Length == 0 ? null : new[] { valor });
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
		}

		internal static void EmpezarRutina (MonoBehaviour m, IEnumerator pasos)
		{
			Rutina r = new Rutina { duenio = m, pasos = pasos };
			rutinas.Add (r);
			Avanzar (r);
		}

		internal static void PararRutinas (MonoBehaviour m)
		{
			foreach (Rutina r in rutinas.Where (r => r.duenio == m).ToList ()) {
				r.parada = true;
				rutinas.Remove (r);
			}
		}

		static void Avanzar (Rutina r)
		{
			bool sigue = false;
			try {
				sigue = r.pasos.MoveNext ();
			} catch (Exception e) {
				Debug.Log (e);
			}
			if (!sigue || r.parada) {
				rutinas.Remove (r);
				return;
			}
			r.fotograma = numeroFotograma;
			r.hasta = r.pasos.Current is WaitForSeconds espera ? tiempo + espera.segundos : 0f;
		}

		/// <summary>
		/// Leaves the engine as at launch, for a test that starts the game again.
		/// </summary>
		internal static void Reiniciar ()
		{
			Destruir (g => true);
			rutinas.Clear ();
			LeanTween.tweens.Clear ();
			SceneManager.pendiente = null;
			PlayerPrefs.datos = new PlayerPrefs.Datos ();
			Application.saliendo = false;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	/// <summary>
	/// A load takes effect after the current frame, as in the engine; the start builds the scene.
	/// </summary>
	public static class SceneManager
	{
		public static string[] nombres;
		public static Action<int> construir;
		internal static int? pendiente;
		internal static Scene activa;

		public static void LoadScene (int indice)
		{
			pendiente = indice;
		}

		public static void LoadScene (string nombre)
		{
			LoadScene (Array.IndexOf (nombres, nombre));
		}

		public static Scene GetActiveScene ()
		{
			return activa;
		}
	}
}
