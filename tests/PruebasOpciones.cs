// The options scene: padlocks and reward videos, camera controls, torch, screenshot, audio, Escape,
// notifications.
using System.Linq;
using NatCamU.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Exercises the options scene end to end through its button handlers, each test opening an option
/// screen with AbrirOpcion and checking the resulting UI state, PlayerPrefs values, camera settings
/// and captured log text. Time-based behaviour is driven by advancing a set number of frames with
/// Fotogramas. Console commands sent through Ejecutar stand in for key presses and light sensor
/// readings. Ad availability is switched on by setting AdinCube.Rewarded.listo before a reward
/// video call.
/// </summary>
public class PruebasOpciones : Partida
{
	[Fact]
	public void UnControlConCandadoPideUnVideoQueLoAbreOPagaMonedas ()
	{
		// Padlock index 4 guards saturation value 5, which is why the saved key ends in Candado_5
		// while padlock 3 is already open.
		PG_Opciones_Visiones_Control o = AbrirOpcion (1);
		Assert.True (o.candado [4].enabled);
		Assert.False (o.candado [3].enabled);
		// Picking a locked value only opens the reward panel; the saturation text stays at 1.
		o.botonCambiarSaturacion (5);
		Assert.True (o.panelVideoRecompensa.activeSelf);
		Assert.Equal ("1", o.textoSaturacion.text);
		// With listo still unset the call shows the not-available panel, so readiness is set just
		// before the call that must succeed.
		o.BotonVerVideoRecompensa ();
		Assert.True (o.panelVideoRecompensaNoDisponible.activeSelf);
		AdinCube.Rewarded.listo = true;
		o.BotonVerVideoRecompensa ();
		Assert.Equal (1, PlayerPrefs.GetInt ("file_Opcion_1_Candado_5"));
		Assert.False (o.candado [4].enabled);
		Assert.False (o.panelVideoRecompensa.activeSelf);
		Assert.True (o.panelVideoFinalizadoDesbloqueoOpcion.activeSelf);
		Assert.Equal (1, Veces ("[analytics] event Publicidad VideoRecompensa MascaraDesbloqueada 0"));
		// Readiness is set again before the coin video, so that video starts from a ready state;
		// it then grants 10 coins.
		AdinCube.Rewarded.listo = true;
		o.BotonVideoRecompensaMonedas ();
		Assert.Equal (10, PlayerPrefs.GetInt ("monedasConseguidas"));
		Assert.True (o.panelVideoFinalizadoMonedasGanadas.activeSelf);
		Assert.Equal (1, Veces ("[analytics] event Publicidad VideoRecompensa MonedasEnMascara 0"));
	}

	[Fact]
	public void LaSaturacionVaDe1A5SoloConElTinteVerde ()
	{
		PG_Opciones_Visiones_Control o = AbrirOpcion (1);
		// Each press adds one and wraps after 5: starting at 1, five presses give 2, 3, 4, 5 and
		// back to 1, with the text and the effect value kept equal.
		foreach (int valor in new[] { 2, 3, 4, 5, 1 }) {
			o.botonCambiarSaturacion (1);
			Assert.Equal (valor.ToString (), o.textoSaturacion.text);
			Assert.Equal (valor, o.valorSaturacion.saturation);
		}
		// Changing the tint away disables saturation and shows X; changing it back re-enables it
		// and resets the value to 1.
		o.BotonCambiarTapiz (1);
		Assert.False (o.valorSaturacion.enabled);
		o.botonCambiarSaturacion (1);
		Assert.Equal ("X", o.textoSaturacion.text);
		o.BotonCambiarTapiz (1);
		Assert.True (o.valorSaturacion.enabled);
		Assert.Equal ("1", o.textoSaturacion.text);
	}

	[Fact]
	public void MascarasRealidadVirtualYZoomDigital ()
	{
		PG_Opciones_Visiones_Control o = AbrirOpcion (2);
		o.BotonElegirMascara (3);
		Fotogramas (20);
		Assert.True (o.mascara_3.activeSelf);
		Assert.False (o.mascara_1.activeSelf);
		Assert.Equal (10f, o.panelMascaras.spacing.y);
		// Mask 6 is locked, so choosing it opens the reward panel and closes the mask panel
		// instead of switching masks.
		o.BotonElegirMascara (6);
		Assert.True (o.panelVideoRecompensa.activeSelf);
		Assert.False (o.panelMascarasAbierto);
		// In VR mode the digital zoom is blocked, so the zoom press leaves the scale at 1 and the
		// mask is hidden until VR is left.
		o.BotonVRCambiar (1);
		Assert.Equal (4, o.PanelCamarasVR.sortingOrder);
		Assert.False (o.iconoZoomDigitalMas.GetComponent<Button> ().interactable);
		Assert.False (o.mascara_3.activeSelf);
		o.BotonSubiendoZoomPlay ();
		Fotogramas (5);
		Assert.Equal (1f, o.PanelCamaraNormal.transform.localScale.x);
		o.BotonVRCambiar (1);
		Fotogramas (20);
		Assert.True (o.mascara_3.activeSelf);
		o.BotonSubiendoZoomPlay ();
		// Five hundred frames are enough for the zoom to reach its cap of 10 and, when lowering,
		// to return to 1.
		Fotogramas (500);
		Assert.Equal (10f, o.PanelCamaraNormal.transform.localScale.x);
		o.BotonSubiendoZoomStop ();
		o.BotonBajandoZoomPlay ();
		Fotogramas (500);
		Assert.Equal (1f, o.PanelCamaraNormal.transform.localScale.x);
	}

	[Fact]
	public void ZoomDeHardwareResolucionExposicionPausaBloqueoDeCamaraYConfiguracion ()
	{
		PG_Opciones_Visiones_Control o = AbrirOpcion (1);
		Assert.Equal (1, Veces ("[NatCam] Play"));
		o.BotonZoomOpticoMasPlay ();
		Fotogramas (40);
		Assert.Equal (4f, NatCam.Camera.ZoomRatio);
		o.BotonZoomOpticoMasStop ();
		o.BotonZoomOpticoMenosPlay ();
		Fotogramas (40);
		Assert.Equal (1f, NatCam.Camera.ZoomRatio);
		// Resolution is applied to both cameras, and the button stays disabled for a while so it
		// is back on within 45 frames.
		o.BotonCambiarResolucion (1);
		Assert.Equal (ResolutionPreset.Low, DeviceCamera.FrontCamera.resolucion);
		Assert.Equal (ResolutionPreset.Low, DeviceCamera.RearCamera.resolucion);
		Assert.False (o.botonCambiarResolucion.enabled);
		Fotogramas (45);
		Assert.True (o.botonCambiarResolucion.enabled);
		o.BotonCambiarExposicion (1);
		Assert.Equal (ExposureMode.Locked, DeviceCamera.RearCamera.ExposureMode);
		Assert.Equal (DeviceCamera.FrontCamera.MaxExposureBias, DeviceCamera.FrontCamera.ExposureBias);
		o.BotonPlayPause (1);
		Assert.True (o.iconoPlay.activeSelf);
		Assert.False (o.iconoPause.activeSelf);
		Assert.EndsWith ("[NatCam] Pause\n", salida.ToString ());
		o.BotonPlayPause (1);
		Assert.EndsWith ("[NatCam] Play\n", salida.ToString ());
		o.BotonBloquearCambiarCamara ();
		Assert.False (o.botonCambiarCamara.enabled);
		Fotogramas (125);
		Assert.True (o.botonCambiarCamara.enabled);
		o.BotonAbrirPanelConfiguracion ();
		Assert.False (o.panelZoom.activeSelf);
		Assert.False (o.botonCapturaPantalla.gameObject.activeSelf);
		o.BotonAbrirPanelConfiguracion ();
		Assert.True (o.panelZoom.activeSelf);
	}

	[Fact]
	public void LaLinternaCambiaEntreAutomaticaEncendidaYApagadaYSigueAlSensor ()
	{
		PG_Opciones_Visiones_Control o = AbrirOpcion (1);
		// Each step is an action followed by the expected torch mode: a number is sent as a light
		// sensor reading, led presses the LED button and luz changes the light threshold setting.
		// The final reading of 51 is what the sensor label must show.
		foreach (string paso in new[] { "0.5 On", "2 On", "4 Off", "led On", "10 On", "led Off", "0 Off", "led Off", "luz Off", "1 Off", "0 On", "2.5 Off", "luz Off", "1 On", "40 On", "51 Off" }) {
			string[] p = paso.Split (' ');
			if (p [0] == "led") {
				o.BotonControlLed ();
			} else if (p [0] == "luz") {
				o.BotonCambiarEstadoValorLuz (1);
			} else {
				Ejecutar ("luz " + p [0]);
			}
			Assert.Equal (p [1], NatCam.Camera.TorchMode.ToString ());
		}
		Assert.Equal ("LIGHT SENSOR: 51", o.textoSensorLuz.text);
		o.BotonVolverMenu ();
		Fotogramas (2);
		// After returning to the menu, a dark reading no longer turns the torch on.
		Ejecutar ("luz 0");
		Assert.Equal (TorchMode.Off, NatCam.Camera.TorchMode);
	}

	[Fact]
	public void LaCapturaAvisaAlHacerseYGuardarseYSuBloqueoDura3Segundos ()
	{
		PG_Opciones_Visiones_Control o = AbrirOpcion (1);
		o.BotonCapturaPantalla (1);
		Assert.Equal (1, Veces ("[Screenshot] Titulo_Sin_Espacios/image.jpeg"));
		Fotogramas (3);
		Assert.Equal ("Photo saved to the gallery", o.textoNotificaciones.text);
		// Only value 1 locks capture; 5 leaves both capture buttons enabled.
		o.BotonBloquearCapturaPantalla (5);
		Assert.True (o.botonCapturaPantalla.enabled);
		o.BotonBloquearCapturaPantalla (1);
		Assert.False (o.botonCapturaPantalla.enabled);
		Assert.False (o.botonCapturaPantalla2.enabled);
		Fotogramas (62);
		Assert.True (o.botonCapturaPantalla.enabled && o.botonCapturaPantalla2.enabled);
	}

	[Fact]
	public void ElAudioEscapeValorarYVolverAlMenu ()
	{
		PG_Opciones_Visiones_Control o = AbrirOpcion (1);
		o.BotonActivarAudio (1);
		Assert.Equal (0, PlayerPrefs.GetInt ("pg_reproducirAudio"));
		Assert.True (o.icono_audio_no.enabled);
		o.panelVideoRecompensa.SetActive (true);
		o.panelVideoRecompensaNoDisponible.SetActive (true);
		// Each Escape closes the topmost open panel: first the not-available panel, then the
		// reward panel; with nothing open it opens the exit panel, and the next Escape closes it
		// again.
		foreach (bool[] abiertos in new[] { new[] { true, false, false }, new[] { false, false, false }, new[] { false, false, true }, new[] { false, false, false } }) {
			Ejecutar ("tecla Escape");
			Fotogramas (1);
			Assert.Equal (abiertos, new[] { o.panelVideoRecompensa.activeSelf, o.panelVideoRecompensaNoDisponible.activeSelf, o.panelSalir.activeSelf });
		}
		o.BotonValorar ();
		Assert.Equal (1, Veces ("[OpenURL] http://127.0.0.1:8000/tienda?id=vision"));
		o.BotonVolverMenu ();
		Fotogramas (2);
		// Leaving releases the camera once and loads the scene at build index 1.
		Assert.Equal (1, Veces ("[NatCam] Release"));
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void LasNotificacionesLeenSuLineaDeTexto ()
	{
		PG_Opciones_Visiones_Control o = AbrirOpcion (1);
		Fotogramas (3);
		Assert.Equal ("Night vision camera ready", o.textoNotificaciones.text);
		o.BotonPlayPause (1);
		Fotogramas (3);
		Assert.Equal ("Camera paused", o.textoNotificaciones.text);
		foreach (int linea in new[] { 56, 88, 89 }.Concat (Enumerable.Range (118, 9)).Concat (Enumerable.Range (135, 12))) {
			Assert.NotEqual ("", PG_Manager_Traducciones.lineasTextoMotorMultilenguaje [linea - 1]);
		}
	}
}
