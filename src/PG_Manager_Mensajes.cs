using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Animacion = PG_Control_Botones_General.tipoAnimacionMensaje;

/// <summary>
/// Opens and closes the message panels, moves the main camera between its zones and loads the
/// scenes. It lives in the preload scene and is kept across scenes, with its panels.
/// </summary>
public class PG_Manager_Mensajes : PG_Clase_Comunicadora
{
	public GameObject MensajeEncuesta;
	public GameObject MensajeOpcion_1;
	public GameObject MensajeOpcion_2;
	public GameObject MensajeOpcion_3;
	public GameObject MensajeOpcion_4;
	public GameObject MensajeOpcion_5;
	public GameObject MensajeOpcion_6;
	public GameObject MensajeAdvertencias;
	public GameObject MensajeCompartir;
	public GameObject MensajeConfiguracion;
	public GameObject MensajeConsejos;
	public GameObject MensajeMasJuegos;
	public GameObject MensajePolitica;
	public GameObject MensajeSalir;
	public GameObject MensajeTiendaMonedas;
	public GameObject MensajeValorar;
	public GameObject MensajeDescargarAppsRecompensadas;
	public GameObject MensajeRegalo;
	public GameObject CargandoEscena;

	/// <summary>
	/// Camera position of each zone, indexed by the zone's number.
	/// </summary>
	public Vector3[] zonasCamara;
	public int varPantallaActual;
	public bool bloqueoBotones;

	class Mensaje
	{
		public GameObject panel;
		public bool abrirAnterior;
		public bool cerrarConScape;
		public bool abierto;
	}

	// The messages shown, the current one last. One closed to show another stays listed, so that
	// closing the newer one can open it again.
	List<Mensaje> mensajes = new List<Mensaje> ();

	void Awake ()
	{
		DontDestroyOnLoad (this);
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape) && mensajes.Count > 0 && mensajes [mensajes.Count - 1].cerrarConScape) {
			CerrarMensajeActual (false, false, true, 0, 0);
		}
	}

	/// <summary>
	/// The buttons check bloqueoBotones, and forzarAunConBloqueo, before they call this.
	/// </summary>
	public void MostrarMensaje (GameObject mensaje, bool reproducirSonido, int tipoAnimacion, bool cerrarMensajeActual, bool alCerrarAbrirMensajeAnterior, bool cerrarConScape, bool forzarAunConBloqueo)
	{
		if (cerrarMensajeActual && mensajes.Count > 0) {
			Animar (mensajes [mensajes.Count - 1], false, reproducirSonido, tipoAnimacion);
		}
		mensajes.RemoveAll (m => m.panel == mensaje);
		Mensaje nuevo = new Mensaje { panel = mensaje, abrirAnterior = alCerrarAbrirMensajeAnterior, cerrarConScape = cerrarConScape };
		mensajes.Add (nuevo);
		Animar (nuevo, true, reproducirSonido, tipoAnimacion);
	}

	/// <summary>
	/// The previous message, if it was closed to show this one, opens again when either this call
	/// or the one that showed this message asks for it; otherwise it is forgotten. As in
	/// MostrarMensaje, the callers apply the button lock themselves.
	/// </summary>
	public void CerrarMensajeActual (bool alCerrarAbrirMensajeAnterior, bool forzarAunConBloqueo, bool reproducirSonido, int tipoAnimacionCerrar, int tipoAnimacionAbrir)
	{
		if (mensajes.Count == 0) {
			return;
		}
		Mensaje actual = mensajes [mensajes.Count - 1];
		mensajes.Remove (actual);
		Animar (actual, false, reproducirSonido, tipoAnimacionCerrar);
		if (mensajes.Count > 0 && !mensajes [mensajes.Count - 1].abierto) {
			if (alCerrarAbrirMensajeAnterior || actual.abrirAnterior) {
				Animar (mensajes [mensajes.Count - 1], true, false, tipoAnimacionAbrir);
			} else {
				mensajes.RemoveAll (m => !m.abierto);
			}
		}
	}

	/// <summary>
	/// Shows or hides the panel with the animation that tipoAnimacionMensaje names; the buttons are
	/// locked until it ends. control_mensajes_general keeps the number of messages open.
	/// </summary>
	void Animar (Mensaje mensaje, bool abrir, bool reproducirSonido, int tipoAnimacion)
	{
		mensaje.abierto = abrir;
		PlayerPrefs.SetInt ("control_mensajes_general", mensajes.FindAll (m => m.abierto).Count);
		if (reproducirSonido) {
			pg_Control_Audio_Efectos.PlayEfectoSonido (abrir ? 1 : 2);
		}
		GameObject panel = mensaje.panel;
		panel.SetActive (true);
		bloqueoBotones = true;
		LeanTween.cancel (panel);
		LeanTween.value (panel, 0f, 1f, tipoAnimacion == (int)Animacion.SinAnimacion ? 0f : 0.3f).setOnUpdate ((float avance) => {
			float f = abrir ? avance : 1f - avance;
			if (tipoAnimacion == (int)Animacion.AnimacionAparecerPorElLado) {
				panel.transform.localPosition = new Vector3 (1500f * (1f - f), 0f, 0f);
			} else {
				panel.transform.localScale = new Vector3 (tipoAnimacion == (int)Animacion.animacionALoAlto ? 1f : f, tipoAnimacion == (int)Animacion.animacionALoAncho ? 1f : f, 1f);
			}
		}).setOnComplete (() => {
			panel.SetActive (abrir);
			bloqueoBotones = false;
		});
	}

	/// <summary>
	/// Moves Camera.main to a numbered zone, or freely to x, y; tipoAnimacionCamara takes the values
	/// of tipoAnimacionMensaje, and SinAnimacion moves it at once.
	/// </summary>
	public void MoverCamaraPrincipal (bool moverCamaraAZona, bool moverCamaraLibremente, int zonaDestinoCamara, float destinoCamaraX, float destinoCamaraY, int tipoAnimacionCamara)
	{
		Transform camara = Camera.main.transform;
		Vector3 desde = camara.position;
		Vector3 hasta;
		if (moverCamaraAZona) {
			hasta = zonasCamara [zonaDestinoCamara];
			varPantallaActual = zonaDestinoCamara;
		} else if (moverCamaraLibremente) {
			hasta = new Vector3 (destinoCamaraX, destinoCamaraY, desde.z);
		} else {
			return;
		}
		bloqueoBotones = true;
		LeanTween.value (camara.gameObject, 0f, 1f, tipoAnimacionCamara == (int)Animacion.SinAnimacion ? 0f : 0.5f).setOnUpdate ((float f) => {
			camara.position = desde + (hasta - desde) * f;
		}).setOnComplete (() => {
			bloqueoBotones = false;
		});
	}

	/// <summary>
	/// Shows the loading panel and locks the buttons until the new scene hides it again.
	/// </summary>
	public void CargarEscena (bool recargarEscenaActual, bool escenaPorNombre, bool escenaPorNumero, string nombreEscenaAbrir, int numeroEscenaAbrir, bool mostrarPublicidad, bool quitarMusicaDeFondo, bool cerrarMensajeActual)
	{
		CargandoEscena.SetActive (true);
		if (cerrarMensajeActual) {
			CerrarMensajeActual (false, true, false, (int)Animacion.SinAnimacion, (int)Animacion.SinAnimacion);
		}
		bloqueoBotones = true;
		if (quitarMusicaDeFondo) {
			// Silencing also clears the player's music setting, so it is put back as it was.
			int reproducirMusica = PlayerPrefs.GetInt ("pg_reproducirMusica");
			pg_Control_Audio_Efectos.SilenciarMusica ();
			PlayerPrefs.SetInt ("pg_reproducirMusica", reproducirMusica);
		}
		if (mostrarPublicidad) {
			AdinCube.Interstitial.Show ();
		}
		if (recargarEscenaActual) {
			SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
		} else if (escenaPorNombre) {
			SceneManager.LoadScene (nombreEscenaAbrir);
		} else if (escenaPorNumero) {
			SceneManager.LoadScene (numeroEscenaAbrir);
		}
	}

	public void OcultarCargandoEscena ()
	{
		CargandoEscena.SetActive (false);
		bloqueoBotones = false;
	}

	/// <summary>
	/// The daily gift: credits cantidadMonedasRegaloDiario and shows its panel.
	/// </summary>
	public void MostrarRegalo ()
	{
		pg_ContadorDeMonedas.darMonedas ("cantidadMonedasRegaloDiario");
		MostrarMensaje (MensajeRegalo, true, 0, false, false, true, true);
	}
}
