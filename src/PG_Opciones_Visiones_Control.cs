/*
 * Runs a camera-viewing screen in Unity. It starts the NatCam preview, and its button handlers
 * cycle camera settings: resolution, exposure, torch, zoom, colour saturation, overlay masks and a
 * VR view. A light-sensor callback can also switch the torch on its own. Most handlers first check
 * a per-option lock stored in PlayerPrefs; a locked option opens a rewarded-video panel and
 * remembers which key to unlock, and OnAdCompleted later writes that key and refreshes the padlock
 * icons. Feedback goes through one animated notification bar whose tweens are cancelled on each
 * new message. Update polls the Escape key to close panels in a fixed order, and applies held zoom
 * buttons one step per frame.
 */
using UnityEngine;
using UnityEngine.UI;
using NatCamU.Core;
using UnityStandardAssets.ImageEffects;

public class PG_Opciones_Visiones_Control : PG_Clase_Comunicadora {

	/// <summary>
	/// Part of every lock key "file_Opcion_{numeroOpcionEscena}_Candado_{n}"; for option 2 and
	/// padlock 3 the key is "file_Opcion_2_Candado_3".
	/// </summary>
	public int numeroOpcionEscena = 0;

	/// <summary>
	/// Padlock icons; element i belongs to lock number i+1, so candado[0] reflects "..._Candado_1".
	/// An icon is hidden only when its key holds 1.
	/// </summary>
	public Image[] candado;

	/// <summary>
	/// Key to set to 1 when a rewarded video finishes; null means a completed video pays coins
	/// instead, but only if darMonedasPorVideo is set.
	/// </summary>
	private string playerPrefADesbloquear;
	public GameObject panelVideoRecompensa;
	public GameObject panelVideoRecompensaNoDisponible;
	public GameObject panelVideoFinalizadoDesbloqueoOpcion;
	public GameObject panelVideoFinalizadoMonedasGanadas;
	public GameObject panelSalir;
	private bool darMonedasPorVideo;

	/// <summary>
	/// Saturation step from 1 to 5, shown in textoSaturacion and written to the
	/// ColorCorrectionCurves effect.
	/// </summary>
	private int valorSaturacionActual = 1;
	public Text textoSaturacion;
	public ColorCorrectionCurves valorSaturacion;

	/// <summary>
	/// True while the colour-correction effect is on; saturation presses do nothing while it is
	/// false.
	/// </summary>
	public bool tapizCamaraVerde = true;
	public RawImage tapizCamara;
	private Vector2 posicionTapiz;

	/// <summary>
	/// Torch thresholds for the light sensor in automatic mode: a reading at or below minValorLuz
	/// lights the torch, and one above maxValorLuz turns it off, so readings in between keep the
	/// current state. BotonCambiarEstadoValorLuz rewrites both.
	/// </summary>
	public int minValorLuz = 1;
	public int maxValorLuz = 3;
	bool varSensorLuz = false;
	System.Action<float> manejadorSensorLuz;
	/// <summary>
	/// Which threshold pair is active: 1 is 1/3, 2 is 0/2, 3 is 1/50.
	/// </summary>
	private int estadoValorLuz = 1;
	public Image iconoEstadoValorLuz_1;
	public Image iconoEstadoValorLuz_0;
	public Image iconoEstadoValorLuz_1_50;

	public int mascaraElegida = 1;

	/// <summary>
	/// Torch mode: 1 lets the light sensor decide, 2 holds the torch on, 3 holds it off.
	/// </summary>
	public int estadoFlash = 1;
	public bool ledEstaEncendido;
	public GameObject imagenLed1;
	public GameObject imagenLed2;
	public GameObject imagenLed3;
	public bool pantallaConfiguracion = false;
	/// <summary>
	/// While true, Update ignores the Escape key entirely.
	/// </summary>
	private bool pulsadoScape = false;
	private bool pantallaSalir = false;

	public Text textoZoom;
	public Text textoZoomOptico;
	public Text textoSensorLuz;
	public Text textoFrameRate;
	public Text textoNotificaciones;
	public LayoutElement panelNotificaciones;

	public GameObject iconoVRsi;
	public GameObject iconoVRno;
	private bool vrActivado = false;

	public GameObject iconoZoomDigitalMas;
	public GameObject iconoZoomDigitalMenos;

	public Image iconoVerdeBlanco;
	public Image iconoBlancoVerde;

	public Button botonCapturaPantalla;
	public Image iconoCapturaPantalla;

	public Button botonCapturaPantalla2;
	public Image iconoCapturaPantalla2;

	public GridLayoutGroup panelMascaras;
	public Transform panelMascarasTransform;
	public bool panelMascarasAbierto = false;

	public GridLayoutGroup panelConfiguracion;
	public bool panelConfiguracionAbierto = false;

	public GameObject mascara_1;
	public GameObject mascara_2;
	public GameObject mascara_3;
	public GameObject mascara_4;
	public GameObject mascara_5;

	/// <summary>
	/// Digital zoom step added to or taken from the preview panel's x and y scale on each frame a
	/// zoom button is held.
	/// </summary>
	private Vector3 zoomSuma = new Vector3(0.02f, 0.02f, 0f);
	public Canvas PanelCamarasVR;
	public GameObject PanelCamaraNormal;
	/// <summary>
	/// Set by the pointer-down Play handlers and cleared by the matching Stop handlers; Update
	/// reads these flags every frame.
	/// </summary>
	private bool subiendoZoom = false;
	private bool bajandoZoom = false;
	private bool subiendoZoomOptico = false;
	private bool bajandoZoomOptico = false;

	public Button botonCambiarCamara;
	public Image imagenCambiarCamara;

	public Button botonCambiarResolucion;
	public Image iconoResolucionFHD;
	public Image iconoResolucionHD;
	public Image iconoResolucionLOW;
	private bool maximaResolucion = true;
	/// <summary>
	/// Resolution cycle: 1 Full HD, 2 Low, 3 HD. It starts at 1, but no preset is applied until the
	/// first press, which moves straight to 2.
	/// </summary>
	private int estadoResolucion = 1;

	public Button botonCambiarExposicion;
	public Image iconoExposicionAuto;
	public Image iconoExposicionMax;
	public Image iconoExposicionMin;
	/// <summary>
	/// Exposure cycle: 1 automatic, 2 locked at maximum bias, 3 locked at minimum bias.
	/// </summary>
	private int estadoExposicion = 1;

	public GameObject iconoPlay;
	public GameObject iconoPause;
	/// <summary>
	/// True while the preview runs; bloquearBotonAnimacion reads it so that a finished block does
	/// not restart a preview the player paused.
	/// </summary>
	private bool estadoPlayPause = true;

	public Image icono_audio_si;
	public Image icono_audio_no;

	public GameObject panelVR;
	public GameObject panelZoom;
	public GameObject panelLed;

	void Start() {
		// Padlocks are refreshed from PlayerPrefs first, so locked options look locked from the
		// first frame.
		ActualizarCandados();

		textoSaturacion.text = valorSaturacionActual.ToString();

		// A missing key reads as 0, so audio starts shown as off until BotonActivarAudio stores 1.
		if (PlayerPrefs.GetInt("pg_reproducirAudio") == 1) {
			icono_audio_si.enabled = true;
			icono_audio_no.enabled = false;
		}
		else {
			icono_audio_si.enabled = false;
			icono_audio_no.enabled = true;
		}

		EncenderCamara();
		// Message numbers are 1-based: enviarNotificacion(135) shows element 134 of the
		// translation lines.
		enviarNotificacion(135);

		// Check to see if the device actually has a sensor
		varSensorLuz = Plugin<Sensor>.Instance.IsSupported(Sensor.Type.LIGHT);

		// Sampling is started only when a sensor is present. The handler is kept in
		// manejadorSensorLuz because OnDestroy needs that same delegate to unsubscribe.
		if (varSensorLuz) {
			Plugin<Sensor>.Instance.Start(Sensor.Type.LIGHT, Sensor.Sampling.SENSOR_DELAY_GAME);
			Plugin<Sensor>.Instance.OnLightChanged += manejadorSensorLuz = delegate(float value) {
				textoSensorLuz.text = "LIGHT SENSOR: " + value.ToString();

				// Readings act on the torch only in automatic mode, though the label updates in
				// every mode. Example with the default thresholds 1 and 3: a reading of 0.5 lights
				// the torch, 2 leaves it lit, and 4 turns it off.
				if (estadoFlash == 1) {
					if (value <= minValorLuz) {			//valor minimo de detección de luz
						BotonEncenderLed();
						ledEstaEncendido = true;
					}

					if (ledEstaEncendido && value > maxValorLuz) {		//valor máximo para do que se apague el led
						BotonApagarLed();
						ledEstaEncendido = false;
					}
				}
				
			};
		}
		else {
			textoSensorLuz.text = "No Light Sensor";
		}

		// Created with 1 only when absent, so an existing count survives later visits to the
		// scene.
		if (!PlayerPrefs.HasKey("contadorCaptura")) {
			PlayerPrefs.SetInt("contadorCaptura", 1);
		}
	}

	/// <summary>
	/// Subscribing here and removing in OnDisable keeps one handler per event, even if the object
	/// is disabled and enabled again.
	/// </summary>
	void OnEnable() {
		ScreenshotManager.OnScreenshotTaken += ScreenshotTaken;
		ScreenshotManager.OnScreenshotSaved += ScreenshotSaved;
		AdinCubeRewardedEventManager.OnAdCompleted += OnAdCompleted;
	}

    void OnDisable() {
		ScreenshotManager.OnScreenshotTaken -= ScreenshotTaken;
		ScreenshotManager.OnScreenshotSaved -= ScreenshotSaved;
		AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted;
	}

	/// <summary>
	/// The light sensor started in Start is stopped, and its handler removed, when the scene goes.
	/// </summary>
	void OnDestroy() {
		if (varSensorLuz) {
			Plugin<Sensor>.Instance.OnLightChanged -= manejadorSensorLuz;
			Plugin<Sensor>.Instance.Stop(Sensor.Type.LIGHT);
		}
	}

	private void CapturarPantalla() {
		// Saves a JPEG under the game title read from PlayerPrefs; the results arrive through
		// ScreenshotTaken and ScreenshotSaved.
		ScreenshotManager.SaveScreenshot("image", PlayerPrefs.GetString("tituloJuego"), "jpeg");
	}

	private void ScreenshotSaved(string path) {
		enviarNotificacion(136);
	}

	private void ScreenshotTaken(Texture2D captura) {
		enviarNotificacion(137);
	}

	private void OnApplicationPause() {
	}

	private void EncenderCamara() {
		NatCam.Play();
	}

	private void OnApplicationQuit() {
	}

	private void ApagarLed() {
	}

	private void EncenderLed() {
	}

	/// <summary>
	/// Plays the notification sound, then chains tweens on panelNotificaciones. It collapses the
	/// bar to width 100 in 0.1 s, swaps the text, grows to 1550 in 1 s with an elastic ease, waits
	/// 1.5 s, then shrinks back to 100 over 1 s, about 3.6 s in all. The text changes only when the
	/// first tween completes, so a second call before then cancels the chain and the earlier line
	/// is never shown.
	/// </summary>
	private void enviarNotificacion(int lineaDeTexto) {
		pg_Control_Audio_Efectos.PlayEfectoSonido(8, 0f, 0.4f);
		LeanTween.cancel(panelNotificaciones.gameObject);
		LeanTween.value(panelNotificaciones.gameObject, panelNotificaciones.preferredWidth, 100f, 0.1f).setOnUpdate(
			(float ancho) => {
				panelNotificaciones.preferredWidth = ancho;
			}).setOnComplete(() => {

				// lineaDeTexto is 1-based; 0, or a number past the list length, would index
				// outside the array.
				textoNotificaciones.text = PG_Manager_Traducciones.lineasTextoMotorMultilenguaje[lineaDeTexto-1];

				LeanTween.value(panelNotificaciones.gameObject, panelNotificaciones.preferredWidth, 1550f, 1f).setEaseOutElastic().setOnUpdate(
					(float ancho) => {
						panelNotificaciones.preferredWidth = ancho;
					}).setOnComplete(() => {
						LeanTween.value(panelNotificaciones.gameObject, panelNotificaciones.preferredWidth, 100f, 1f).setEaseInOutElastic().setDelay(1.5f).setOnUpdate(
						(float ancho) => {
							panelNotificaciones.preferredWidth = ancho;
						});
					});
			});
	}

	/// <summary>
	/// Same animation as the numbered overload, but it shows the given text as is instead of a
	/// translated line.
	/// </summary>
	private void enviarNotificacion(string lineaDeTexto) {
		pg_Control_Audio_Efectos.PlayEfectoSonido(8, 0f, 0.4f);
		LeanTween.cancel(panelNotificaciones.gameObject);
		LeanTween.value(panelNotificaciones.gameObject, panelNotificaciones.preferredWidth, 100f, 0.1f).setOnUpdate(
			(float ancho) => {
				panelNotificaciones.preferredWidth = ancho;
			}).setOnComplete(() => {

				textoNotificaciones.text = lineaDeTexto;

				LeanTween.value(panelNotificaciones.gameObject, panelNotificaciones.preferredWidth, 1550f, 1f).setEaseOutElastic().setOnUpdate(
					(float ancho) => {
						panelNotificaciones.preferredWidth = ancho;
					}).setOnComplete(() => {
						LeanTween.value(panelNotificaciones.gameObject, panelNotificaciones.preferredWidth, 100f, 1f).setEaseInOutElastic().setDelay(1.5f).setOnUpdate(
						(float ancho) => {
							panelNotificaciones.preferredWidth = ancho;
						});
					});
			});
	}

	/// <summary>
	/// Locked options stop here and open the video offer instead.
	/// </summary>
	public void botonCambiarSaturacion(int numeroCandado) {
		if (EvaluarCandadoBotones(numeroCandado)) return;
		
		// With the effect off, the press does nothing beyond the lock check.
		if (tapizCamaraVerde) {
			pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);

			// Cycles 1, 2, 3, 4, 5 and back to 1; any other stored value would match no branch and
			// stay unchanged.
			if (valorSaturacionActual == 1) {
				valorSaturacionActual = 2;
				valorSaturacion.saturation = valorSaturacionActual;
				textoSaturacion.text = valorSaturacionActual.ToString();
			}
			else if (valorSaturacionActual == 2) {
				valorSaturacionActual = 3;
				valorSaturacion.saturation = valorSaturacionActual;
				textoSaturacion.text = valorSaturacionActual.ToString();
			}
			else if (valorSaturacionActual == 3) {
				valorSaturacionActual = 4;
				valorSaturacion.saturation = valorSaturacionActual;
				textoSaturacion.text = valorSaturacionActual.ToString();
			}
			else if (valorSaturacionActual == 4) {
				valorSaturacionActual = 5;
				valorSaturacion.saturation = valorSaturacionActual;
				textoSaturacion.text = valorSaturacionActual.ToString();
			}
			else if (valorSaturacionActual == 5) {
				valorSaturacionActual = 1;
				valorSaturacion.saturation = valorSaturacionActual;
				textoSaturacion.text = valorSaturacionActual.ToString();
			}
		}

	}

	/// <summary>
	/// Slides the mask panel out to x 1500 in 0.4 s. Only when it arrives does it hide all five
	/// masks, show the chosen one and slide back to 0. A number outside 1 to 5 leaves every mask
	/// hidden. mascaraElegida is stored at once, so BotonVRCambiar can restore it later.
	/// </summary>
	public void ElegirMascara(int numeroMascara) {
		mascaraElegida = numeroMascara;
		pg_Control_Audio_Efectos.PlayEfectoSonido(6, 0f, 0f);
		enviarNotificacion(138);
		LeanTween.moveLocalX(panelMascarasTransform.gameObject, 1500f, 0.4f).setOnComplete (() => {
			pg_Control_Audio_Efectos.PlayEfectoSonido(9, 0f, 0f);
			mascara_1.SetActive (false);
			mascara_2.SetActive (false);
			mascara_3.SetActive (false);
			mascara_4.SetActive (false);
			mascara_5.SetActive (false);
			if (numeroMascara == 1) {
				mascara_1.SetActive (true);
			}
			if (numeroMascara == 2) {
				mascara_2.SetActive (true);
			}
			if (numeroMascara == 3) {
				mascara_3.SetActive (true);
			}
			if (numeroMascara == 4) {
				mascara_4.SetActive (true);
			}
			if (numeroMascara == 5) {
				mascara_5.SetActive (true);
			}

			LeanTween.moveLocalX(panelMascarasTransform.gameObject, 0f, 0.4f);
		});
	}

	public void OcultarMascaras() {
		mascara_1.SetActive (false);
		mascara_2.SetActive (false);
		mascara_3.SetActive (false);
		mascara_4.SetActive (false);
		mascara_5.SetActive (false);
	}

	private void PulsadoScapeFalse() {
		pulsadoScape = false;
	}

	private void PulsadoScapeTrue() {
		pulsadoScape = true;
	}

	/// <summary>
	/// Moves the main camera back to x 0 over 0.3 s.
	/// </summary>
	private void CerrarConfiguracion() {
		LeanTween.moveX(Camera.main.gameObject, 0f, 0.3f);
		pantallaConfiguracion = false;
	}

	/// <summary>
	/// Toggles between the normal view and the VR canvas, which is drawn over the rest by raising
	/// its sorting order from 0 to 4.
	/// </summary>
	public void BotonVRCambiar(int numeroCandado) {
		if (EvaluarCandadoBotones(numeroCandado)) return;
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		
		if (vrActivado) {
			vrActivado = false;
			PanelCamarasVR.sortingOrder = 0;
			// Leaving VR restores the last mask through ElegirMascara, which sends its own
			// notification; the one sent just below cancels it.
			ElegirMascara(mascaraElegida);
			iconoZoomDigitalMas.GetComponent<Button>().interactable = true;
			iconoZoomDigitalMenos.GetComponent<Button>().interactable = true;
			// Both branches reset the digital zoom to 1, so the zoom label and the scale agree
			// after the switch.
			PanelCamaraNormal.transform.localScale = new Vector3(1f, 1f, 1f);
			textoZoom.text = "DIGITAL ZOOM X1";
			iconoVRsi.SetActive(true);
			iconoVRno.SetActive(false);

			enviarNotificacion(139);
		}
		else {
			vrActivado = true;
			PanelCamarasVR.sortingOrder = 4;
			// In VR, masks are hidden and the digital zoom buttons disabled; the zoom Play
			// handlers also check vrActivado.
			OcultarMascaras();
			iconoZoomDigitalMas.GetComponent<Button>().interactable = false;
			iconoZoomDigitalMenos.GetComponent<Button>().interactable = false;
			PanelCamaraNormal.transform.localScale = new Vector3(1f, 1f, 1f);
			textoZoom.text = "Not supported in VR MODE";
			iconoVRsi.SetActive(false);
			iconoVRno.SetActive(true);

			enviarNotificacion(140);
		}
	}

	public void BotonCapturaPantalla(int numeroCandado) {
		if (EvaluarCandadoBotones(numeroCandado)) return;
		CapturarPantalla();
	}

	/// <summary>
	/// Returns true when the option is locked, meaning the caller must stop. An unset key reads as
	/// 0 and so counts as locked. It also records the key and clears darMonedasPorVideo, so a
	/// finished video unlocks this option rather than paying coins.
	/// </summary>
	private bool EvaluarCandadoBotones(int numeroCandado) {
		if (PlayerPrefs.GetInt("file_Opcion_"+numeroOpcionEscena.ToString()+"_Candado_"+numeroCandado.ToString()) == 0) {
			pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
			playerPrefADesbloquear = "file_Opcion_"+numeroOpcionEscena.ToString()+"_Candado_"+numeroCandado.ToString();
			darMonedasPorVideo = false;
			panelVideoRecompensa.SetActive(true);

			return true;
		}

		return false;	//continúa con la ejecución de lo que hubiera detrás del método
	}

	/// <summary>
	/// Unlike EvaluarCandadoBotones, this toggles the mask panel in both branches, so a locked mask
	/// also closes the panel before the video offer appears.
	/// </summary>
	public void BotonElegirMascara(int numMascara) {
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		if (PlayerPrefs.GetInt("file_Opcion_"+numeroOpcionEscena.ToString()+"_Candado_"+numMascara.ToString()) == 0) {
			playerPrefADesbloquear = "file_Opcion_"+numeroOpcionEscena.ToString()+"_Candado_"+numMascara.ToString();
			darMonedasPorVideo = false;
			BotonAbrirPanelMascaras();
			panelVideoRecompensa.SetActive(true);
		}
		else {
			ElegirMascara(numMascara);
			BotonAbrirPanelMascaras();
		}
	}

	public void BotonSubiendoZoomPlay() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		if (!vrActivado) {
			subiendoZoom = true;
		}
	}
	public void BotonSubiendoZoomStop() {
		subiendoZoom = false;
	}

	public void BotonBajandoZoomPlay() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		if (!vrActivado) {
			bajandoZoom = true;
		}
	}
	public void BotonBajandoZoomStop() {
		bajandoZoom = false;
	}

	public void BotonEncenderLed() {
		NatCam.Camera.TorchMode = TorchMode.On;
	}
	public void BotonApagarLed() {
		NatCam.Camera.TorchMode = TorchMode.Off;
	}

	/// <summary>
	/// Shows only the LED icon that matches estadoFlash; a value outside 1 to 3 leaves all three
	/// hidden.
	/// </summary>
	public void iconosFlash() {
		imagenLed1.SetActive(false);
		imagenLed2.SetActive(false);
		imagenLed3.SetActive(false);
		if (estadoFlash == 1) {
			imagenLed1.SetActive(true);
		}
		else if (estadoFlash == 2) {
			imagenLed2.SetActive(true);
		}
		else if (estadoFlash == 3) {
			imagenLed3.SetActive(true);
		}
	}

	/// <summary>
	/// Cycles 1 (auto) to 2 (on) to 3 (off) and back to 1. Returning to auto turns the torch off
	/// and leaves the next sensor reading to decide.
	/// </summary>
	public void BotonControlLed() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		if (estadoFlash == 1) {
			enviarNotificacion(141);
			estadoFlash = 2;
			BotonEncenderLed();
			ledEstaEncendido = true;
			iconosFlash();
		}
		else if (estadoFlash == 2) {
			enviarNotificacion(142);
			estadoFlash = 3;
			BotonApagarLed();
			ledEstaEncendido = false;
			iconosFlash();
		}
		else if (estadoFlash == 3) {
			enviarNotificacion(143);
			estadoFlash = 1;
			BotonApagarLed();
			ledEstaEncendido = false;
			iconosFlash();
		}
	}

	public void BotonZoomOpticoMasPlay() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		subiendoZoomOptico = true;
	}
	public void BotonZoomOpticoMasStop() {
		subiendoZoomOptico = false;
	}

	public void BotonZoomOpticoMenosPlay() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		bajandoZoomOptico = true;
	}
	public void BotonZoomOpticoMenosStop() {
		bajandoZoomOptico = false;
	}

	/// <summary>
	/// Toggles the mask panel by animating the grid's vertical spacing: 10 opens it and -150 stacks
	/// the items together. The VR panel is hidden while the masks are open. Cancelling first stops
	/// a half-finished tween from fighting the new one.
	/// </summary>
	public void BotonAbrirPanelMascaras() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(6, 0f, 0f);
		if (panelMascarasAbierto) {
			panelMascarasAbierto = false;
			LeanTween.cancel(panelMascaras.gameObject);
			LeanTween.value(panelMascaras.gameObject, panelMascaras.spacing.y, -150, 1f).setEaseOutElastic().setOnUpdate(
			(float variableUpdate) => {
				panelMascaras.spacing = new Vector2(0f, variableUpdate);
			});
			panelVR.SetActive(true);
		}
		else {
			panelVR.SetActive(false);
			panelMascarasAbierto = true;
			LeanTween.cancel(panelMascaras.gameObject);
			LeanTween.value(panelMascaras.gameObject, panelMascaras.spacing.y, 10, 1f).setEaseOutElastic().setOnUpdate(
			(float variableUpdate) => {
				panelMascaras.spacing = new Vector2(0f, variableUpdate);
			});
		}
	}
	
	/// <summary>
	/// Uses the same spacing technique, with 5 for open and -100 for closed. Opening hides the
	/// capture button and the mask, VR, zoom and LED panels; closing shows them again.
	/// </summary>
	public void BotonAbrirPanelConfiguracion() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(6, 0f, 0f);
		if (panelConfiguracionAbierto) {
			botonCapturaPantalla.gameObject.SetActive(true);
			panelMascaras.gameObject.SetActive(true);
			panelVR.SetActive(true);
			panelZoom.SetActive(true);
			panelLed.SetActive(true);
			panelConfiguracionAbierto = false;
			LeanTween.cancel(panelConfiguracion.gameObject);
			LeanTween.value(panelConfiguracion.gameObject, panelConfiguracion.spacing.y, -100, 1f).setEaseOutElastic().setOnUpdate(
			(float variableUpdate) => {
				panelConfiguracion.spacing = new Vector2(0f, variableUpdate);
			});
		}
		else {
			botonCapturaPantalla.gameObject.SetActive(false);
			panelMascaras.gameObject.SetActive(false);
			panelVR.SetActive(false);
			panelZoom.SetActive(false);
			panelLed.SetActive(false);
			panelConfiguracionAbierto = true;
			LeanTween.cancel(panelConfiguracion.gameObject);
			LeanTween.value(panelConfiguracion.gameObject, panelConfiguracion.spacing.y, 5, 1f).setEaseOutElastic().setOnUpdate(
			(float variableUpdate) => {
				panelConfiguracion.spacing = new Vector2(0f, variableUpdate);
			});
		}
	}

	/// <summary>
	/// Blocks the camera-switch button for 6 s with its icon animation; the preview is neither
	/// paused nor restarted.
	/// </summary>
	public void BotonBloquearCambiarCamara() {
		enviarNotificacion(144);
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		pg_Control_Audio_Efectos.PlayEfectoSonido(7, 6f, 0.5f);

		bloquearBotonAnimacion(botonCambiarCamara, imagenCambiarCamara, 6f, false, false);
	}
	/// <summary>
	/// A locked option just returns here, with no video offer. Otherwise both capture buttons are
	/// blocked for 3 s without touching the preview.
	/// </summary>
	public void BotonBloquearCapturaPantalla(int numeroCandado) {
		if (PlayerPrefs.GetInt("file_Opcion_"+numeroOpcionEscena.ToString()+"_Candado_"+numeroCandado.ToString()) == 0) {
			return;
		}
		pg_Control_Audio_Efectos.PlayEfectoSonido(10, 0f, 0f);
		pg_Control_Audio_Efectos.PlayEfectoSonido(7, 3f, 0.5f);

		botonCapturaPantalla.enabled = false;
		botonCapturaPantalla2.enabled = false;
		bloquearBotonAnimacion(botonCapturaPantalla, iconoCapturaPantalla, 3f, false, false);
		bloquearBotonAnimacion(botonCapturaPantalla2, iconoCapturaPantalla2, 3f, false, false);
	}

	/// <summary>
	/// Pauses the preview, applies the new preset to both cameras, shows its icon and blocks the
	/// button for 2 s. bloquearBotonAnimacion pauses again, then calls Play at the end unless the
	/// player has paused.
	/// </summary>
	private void CambiarResolucion() {
		NatCam.Pause();

		iconoResolucionFHD.gameObject.SetActive(false);
		iconoResolucionLOW.gameObject.SetActive(false);
		iconoResolucionHD.gameObject.SetActive(false);

		// These are separate if statements, but only one can match because estadoResolucion holds
		// a single value.
		if (estadoResolucion == 1) {
			DeviceCamera.FrontCamera.SetPreviewResolution(ResolutionPreset.FullHD);
			DeviceCamera.RearCamera.SetPreviewResolution(ResolutionPreset.FullHD);
			iconoResolucionFHD.gameObject.SetActive(true);

			enviarNotificacion("FULL HD MODE");
			bloquearBotonAnimacion(botonCambiarResolucion, iconoResolucionFHD, 2f, true);
		}
		if (estadoResolucion == 2) {
			DeviceCamera.FrontCamera.SetPreviewResolution(ResolutionPreset.Low);
			DeviceCamera.RearCamera.SetPreviewResolution(ResolutionPreset.Low);
			iconoResolucionLOW.gameObject.SetActive(true);

			enviarNotificacion("LOW RESOLUTION MODE");
			bloquearBotonAnimacion(botonCambiarResolucion, iconoResolucionLOW, 2f, true);
		}
		if (estadoResolucion == 3) {
			DeviceCamera.FrontCamera.SetPreviewResolution(ResolutionPreset.HD);
			DeviceCamera.RearCamera.SetPreviewResolution(ResolutionPreset.HD);
			iconoResolucionHD.gameObject.SetActive(true);

			enviarNotificacion("HD MODE");
			bloquearBotonAnimacion(botonCambiarResolucion, iconoResolucionHD, 2f, true);
		}
	}

	/// <summary>
	/// With setLoopPingPong(1) the fill runs 1 to 0 and back to 1, each half taking
	/// tiempoBloqueo/2, so the whole run lasts tiempoBloqueo (2 s gives 1 s down and 1 s up). The
	/// button is enabled again only when the run completes. If hacerPlayAlFinal stays at its
	/// default of true, NatCam.Play is called at that point even when the camera was not paused
	/// here, unless the player has paused the preview with the play/pause button.
	/// </summary>
	private void bloquearBotonAnimacion(Button botonABloquear, Image imagenAAnimar, float tiempoBloqueo, bool pausarCamara = false, bool hacerPlayAlFinal = true) {
		botonABloquear.enabled = false;
		if (pausarCamara) {
			NatCam.Pause();
		}
		// The tween is not tied to any object, so none of this class's LeanTween.cancel calls stop
		// it.
		LeanTween.value(1f, 0f, tiempoBloqueo/2).setLoopPingPong(1).setOnUpdate(
		(float variableUpdate) => {
			imagenAAnimar.fillAmount = variableUpdate;
		}).setOnComplete (() => {
			botonABloquear.enabled = true;
			if (hacerPlayAlFinal && estadoPlayPause) {
				NatCam.Play();
			}
		});
	}

	/// <summary>
	/// Sound 4 plays before the lock check, and EvaluarCandadoBotones plays it again when the
	/// option is locked.
	/// </summary>
	public void BotonCambiarResolucion(int numeroCandado) {
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		if (EvaluarCandadoBotones(numeroCandado)) return;
		// Disabled before the cycle runs, so a second tap cannot start another change during the 2
		// s block.
		botonCambiarResolucion.enabled = false;
		pg_Control_Audio_Efectos.PlayEfectoSonido(7, 2f, 0.3f);
		// Example: state 1 becomes 2, so the first press applies Low; the next two presses apply
		// HD and then Full HD.
		if (estadoResolucion == 1) {
			estadoResolucion = 2;
		}
		else if (estadoResolucion == 2) {
			estadoResolucion = 3;
		}
		else {
			estadoResolucion = 1;
		}
		CambiarResolucion();
	}

	public void BotonCambiarExposicion(int numeroCandado) {
		if (EvaluarCandadoBotones(numeroCandado)) return;
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		pg_Control_Audio_Efectos.PlayEfectoSonido(7, 2f, 0.3f);
		if (estadoExposicion == 1) {
			estadoExposicion = 2;
		}
		else if (estadoExposicion == 2) {
			estadoExposicion = 3;
		}
		else {
			estadoExposicion = 1;
		}
		CambiarExposicion();
	}

	/// <summary>
	/// Only automatic mode pauses the preview during the block; the locked modes leave it running.
	/// All three still call NatCam.Play at the end unless the player has paused.
	/// </summary>
	private void CambiarExposicion() {
		iconoExposicionAuto.gameObject.SetActive(false);
		iconoExposicionMax.gameObject.SetActive(false);
		iconoExposicionMin.gameObject.SetActive(false);

		if (estadoExposicion == 1) {
			DeviceCamera.FrontCamera.ExposureMode = ExposureMode.AutoExpose;
			DeviceCamera.RearCamera.ExposureMode = ExposureMode.AutoExpose;
			iconoExposicionAuto.gameObject.SetActive(true);
			enviarNotificacion(123);

			bloquearBotonAnimacion(botonCambiarExposicion, iconoExposicionAuto, 2f, true);
		}
		if (estadoExposicion == 2) {
			DeviceCamera.FrontCamera.ExposureMode = ExposureMode.Locked;
			DeviceCamera.RearCamera.ExposureMode = ExposureMode.Locked;
			// The mode is locked first, then the bias is set to each camera's own maximum.
			DeviceCamera.FrontCamera.ExposureBias = DeviceCamera.FrontCamera.MaxExposureBias;
			DeviceCamera.RearCamera.ExposureBias = DeviceCamera.RearCamera.MaxExposureBias;
			iconoExposicionMax.gameObject.SetActive(true);
			enviarNotificacion(124);

			bloquearBotonAnimacion(botonCambiarExposicion, iconoExposicionMax, 2f, false);
		}
		if (estadoExposicion == 3) {
			DeviceCamera.FrontCamera.ExposureMode = ExposureMode.Locked;
			DeviceCamera.RearCamera.ExposureMode = ExposureMode.Locked;
			DeviceCamera.FrontCamera.ExposureBias = DeviceCamera.FrontCamera.MinExposureBias;
			DeviceCamera.RearCamera.ExposureBias = DeviceCamera.RearCamera.MinExposureBias;
			iconoExposicionMin.gameObject.SetActive(true);
			enviarNotificacion(125);

			bloquearBotonAnimacion(botonCambiarExposicion, iconoExposicionMin, 2f, false);
		}
	}

	/// <summary>
	/// Keeps estadoPlayPause in step with the preview, so blocks that end later respect the
	/// player's choice.
	/// </summary>
	public void BotonPlayPause(int numeroCandado) {
		if (EvaluarCandadoBotones(numeroCandado)) return;
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		if (estadoPlayPause) {
			enviarNotificacion(122);
			estadoPlayPause = false;
			NatCam.Pause();
			iconoPause.SetActive(false);
			iconoPlay.SetActive(true);
		}
		else {
			enviarNotificacion(121);
			estadoPlayPause = true;
			NatCam.Play();
			iconoPause.SetActive(true);
			iconoPlay.SetActive(false);
		}
	}

	/// <summary>
	/// Cycles the sensor threshold pair 1/3, then 0/2, then 1/50, then back to 1/3, with the
	/// matching icon. New values take effect from the next reading.
	/// </summary>
	public void BotonCambiarEstadoValorLuz(int numeroCandado) {
		if (EvaluarCandadoBotones(numeroCandado)) return;
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		if (estadoValorLuz == 1) {
			enviarNotificacion(145);
			estadoValorLuz = 2;
			iconoEstadoValorLuz_1.enabled = false;
			iconoEstadoValorLuz_0.enabled = true;
			minValorLuz = 0;
			maxValorLuz = 2;
		}
		else if (estadoValorLuz == 2) {
			enviarNotificacion(88);
			estadoValorLuz = 3;
			iconoEstadoValorLuz_1_50.enabled = true;
			iconoEstadoValorLuz_0.enabled = false;
			minValorLuz = 1;
			maxValorLuz = 50;
		}
		else if (estadoValorLuz == 3) {
			enviarNotificacion(146);
			estadoValorLuz = 1;
			iconoEstadoValorLuz_1_50.enabled = false;
			iconoEstadoValorLuz_1.enabled = true;
			minValorLuz = 1;
			maxValorLuz = 3;
		}
	}

	/// <summary>
	/// Toggles the colour-correction effect and shows "X" for saturation while it is off. Two
	/// notifications are sent; the second cancels the first's tween chain before its text is set,
	/// so only message 126 or 118 appears.
	/// </summary>
	public void BotonCambiarTapiz(int numeroCandado) {
		if (EvaluarCandadoBotones(numeroCandado)) return;
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		enviarNotificacion(89);
		if (tapizCamaraVerde) {
			enviarNotificacion(126);
			tapizCamaraVerde = false;
			valorSaturacion.enabled = false;
			iconoBlancoVerde.enabled = true;
			iconoVerdeBlanco.enabled = false;
			textoSaturacion.text = "X";
		}
		else {
			enviarNotificacion(118);
			tapizCamaraVerde = true;
			valorSaturacion.enabled = true;
			iconoBlancoVerde.enabled = false;
			iconoVerdeBlanco.enabled = true;
			textoSaturacion.text = valorSaturacionActual.ToString();
		}
	}

	/// <summary>
	/// Flips the stored audio preference between 1 and 0; any value other than 1 counts as off and
	/// is switched on.
	/// </summary>
	public void BotonActivarAudio(int numeroCandado) {
		if (EvaluarCandadoBotones(numeroCandado)) return;
		if (PlayerPrefs.GetInt("pg_reproducirAudio") == 1) {
			enviarNotificacion(119);
			icono_audio_si.enabled = false;
			icono_audio_no.enabled = true;
			PlayerPrefs.SetInt("pg_reproducirAudio", 0);
		}
		else {
			enviarNotificacion(120);
			icono_audio_si.enabled = true;
			icono_audio_no.enabled = false;
			PlayerPrefs.SetInt("pg_reproducirAudio", 1);
		}
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
	}

	public void BotonPause() {
		NatCam.Pause();
	}

	/// <summary>
	/// When a video is ready, it is shown, another is requested for next time, and the offer panel
	/// closes. The reward itself comes later through OnAdCompleted.
	/// </summary>
	public void BotonVerVideoRecompensa() {
		if (AdinCube.Rewarded.IsReady()) {
			AdinCube.Rewarded.Show();
			AdinCube.Rewarded.Fetch();
			BotonCerrarPanelVideoRecompensa();
		}
		else {
			pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
			panelVideoRecompensaNoDisponible.SetActive(true);
			AdinCube.Rewarded.Fetch();
		}
	}

	/// <summary>
	/// A pending unlock takes priority over coins. Each branch clears its own flag, so one video
	/// grants one reward.
	/// </summary>
	void OnAdCompleted() {
		if (playerPrefADesbloquear != null) {
			panelVideoRecompensa.SetActive(false);
			PlayerPrefs.SetInt(playerPrefADesbloquear, 1);
			panelVideoFinalizadoDesbloqueoOpcion.SetActive(true);
			ActualizarCandados();
			CGUtilidadesGeneral.GAEvento("Publicidad", "VideoRecompensa", "MascaraDesbloqueada");
			playerPrefADesbloquear = null;
		}
		else if (darMonedasPorVideo) {
			panelVideoFinalizadoMonedasGanadas.SetActive(true);
			pg_ContadorDeMonedas.darMonedas("monedasPorVideo", true, 1);
			CGUtilidadesGeneral.GAEvento("Publicidad", "VideoRecompensa", "MonedasEnMascara");
			darMonedasPorVideo = false;
			ActualizarCandados();
		}
	}

	/// <summary>
	/// Clearing the key routes the next completed video to the coin branch of OnAdCompleted.
	/// </summary>
	public void BotonVideoRecompensaMonedas() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		darMonedasPorVideo = true;
		playerPrefADesbloquear = null;
		BotonVerVideoRecompensa();
	}

	public void BotonCerrarPanelVideoRecompensa() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		panelVideoRecompensa.SetActive(false);
	}

	public void BotonCerrarPanelVideoNoDisponible() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		panelVideoRecompensaNoDisponible.SetActive(false);
	}

	public void BotonCerrarPanelVideoMonedasGanadas() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		panelVideoFinalizadoMonedasGanadas.SetActive(false);
	}

	public void BotonCerrarPanelVideoMascaraGanada() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		panelVideoFinalizadoDesbloqueoOpcion.SetActive(false);
	}

	public void BotonCerrarPanelSalir() {
		pantallaSalir = false;
		pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
		panelSalir.SetActive(false);
	}

	/// <summary>
	/// The camera is released before the menu scene loads.
	/// </summary>
	public void BotonVolverMenu() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		NatCam.Release();	
		pg_Manager_Mensajes.CargarEscena(false, true, false, "PGMenu", 0, true, true, false);
	}

	/// <summary>
	/// Reads keys 1 to candado.Length; any value other than 1, including a missing key, shows the
	/// padlock.
	/// </summary>
	private void ActualizarCandados() {
		for (int i = 0; i < candado.Length; i++) {
			if (PlayerPrefs.GetInt("file_Opcion_"+numeroOpcionEscena.ToString()+"_Candado_"+(i+1).ToString()) == 1) {
				candado[i].enabled = false;
			}
			else {
				candado[i].enabled = true;
			}
		}
	}

	public void BotonValorar() {
		pg_Control_Audio_Efectos.PlayEfectoSonido(4, 0f, 0f);
		Application.OpenURL(PlayerPrefs.GetString("urlAplicacion"));
	}

	/// <summary>
	/// pulsadoScape blocks Escape entirely. With the exit panel open, Escape closes it. Otherwise
	/// it closes the first open panel in the order coins, unlock, not available, offer, and only
	/// when none is open does it show the exit panel.
	/// </summary>
	void Update() {
		//inicio Tecla Escape (Boton readido en Android)
		if (Input.GetKeyDown(KeyCode.Escape) && !pulsadoScape) {
			if (!pantallaSalir) {
				pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
				// Each return ends Update for this frame, so held zoom buttons are skipped on the
				// frame a panel closes.
				if (panelVideoFinalizadoMonedasGanadas.activeInHierarchy) {	
					panelVideoFinalizadoMonedasGanadas.SetActive(false);
					return;
				}
				else if (panelVideoFinalizadoDesbloqueoOpcion.activeInHierarchy) {
					panelVideoFinalizadoDesbloqueoOpcion.SetActive(false);
					return;
				}
				else if (panelVideoRecompensaNoDisponible.activeInHierarchy) {
					panelVideoRecompensaNoDisponible.SetActive(false);
					return;
				}
				else if (panelVideoRecompensa.activeInHierarchy) {
					panelVideoRecompensa.SetActive(false);
					return;
				}
				else {
					panelSalir.SetActive(true);
					pantallaSalir = true;		//activamos la variable de pantalla de Salir
				}
			}
			else {
				pg_Control_Audio_Efectos.PlayEfectoSonido(5, 0f, 0f);
				panelSalir.SetActive(false);
				pantallaSalir = false;
			}
		}
		//fin Tecla Escape

		//zoom
		if (subiendoZoom) {
				// The label shows the scale before this frame's step. Each held frame adds 0.02,
				// so going from 1 to 10 takes about 450 frames. Repeated float addition can step
				// past 10 without equalling it, and the last branch then clamps to 10. The returns
				// also skip the zoom-out and hardware zoom checks for that frame.
				textoZoom.text = "DIGITAL ZOOM X" + PanelCamaraNormal.transform.localScale.x.ToString();
				if (PanelCamaraNormal.transform.localScale.x == 10f){
					return;
				}
				else if (PanelCamaraNormal.transform.localScale.x < 10f) {
					PanelCamaraNormal.transform.localScale += zoomSuma;
					return;
				}
				else {
					PanelCamaraNormal.transform.localScale = new Vector3(10f, 10f, 1f);
				}
		}

		// Zooming out mirrors zooming in with a floor of 1, but it does not return after a step,
		// so hardware zoom still runs in the same frame.
		if (bajandoZoom) {
				textoZoom.text = "DIGITAL ZOOM X" + PanelCamaraNormal.transform.localScale.x.ToString();
				if (PanelCamaraNormal.transform.localScale.x == 1f){
					return;
				}
				else if (PanelCamaraNormal.transform.localScale.x > 1f) {
					PanelCamaraNormal.transform.localScale -= zoomSuma;
				}
				else {
					PanelCamaraNormal.transform.localScale = new Vector3(1f, 1f, 1f);
				}
		}

		if (subiendoZoomOptico) {
			// Hardware zoom moves 0.1 per frame up to MaxZoomRatio. A step that would overshoot,
			// such as 2.95 with a maximum of 3, sets the maximum exactly. Returning at the top
			// skips zoom-out for that frame.
			textoZoomOptico.text = "HARDWARE ZOOM X" + NatCam.Camera.ZoomRatio.ToString();
			if (NatCam.Camera.ZoomRatio >= NatCam.Camera.MaxZoomRatio) {
				NatCam.Camera.ZoomRatio = NatCam.Camera.MaxZoomRatio;
				return;
			}
			else if (NatCam.Camera.ZoomRatio + 0.1f > NatCam.Camera.MaxZoomRatio) {
				NatCam.Camera.ZoomRatio = NatCam.Camera.MaxZoomRatio;
				return;
			}
			else {
				NatCam.Camera.ZoomRatio += 0.1f;
			}
		}
		if (bajandoZoomOptico) {
			textoZoomOptico.text = "HARDWARE ZOOM X" + NatCam.Camera.ZoomRatio.ToString();
			// Floor of 1: a ratio of 1.05 goes to 1 rather than 0.95.
			if (NatCam.Camera.ZoomRatio <= 1f) {
				NatCam.Camera.ZoomRatio = 1f;
			}
			else if (NatCam.Camera.ZoomRatio - 0.1f < 1f) {
				NatCam.Camera.ZoomRatio = 1f;
			}
			else {
				NatCam.Camera.ZoomRatio -= 0.1f;
			}
		}
		//fin zoom
	}
}
