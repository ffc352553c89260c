// The menu scene: scene start, option buttons, coins, amount labels, audio, messages and buttons.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PruebasMenu : Partida
{
	/// <summary>
	/// Looked up on each use, so it always reads the Mensajes component of the current start.
	/// </summary>
	PG_Manager_Mensajes mensajes { get { return C<PG_Manager_Mensajes> ("Mensajes"); } }

	bool Abierto (string mensaje)
	{
		return Objeto ("Mensajes." + mensaje).activeSelf;
	}

	[Fact]
	public void AlEmpezarUnaEscenaSeOcultaLaCargaYLaPantallaEsLa1 ()
	{
		Arrancar ();
		// The camera is sent to screen 3 first, so the final check shows that a scene start resets
		// varPantallaActual to 1.
		mensajes.MoverCamaraPrincipal (true, false, 3, 0f, 0f, 0);
		mensajes.CargarEscena (false, false, true, "", 4, false, false, false);
		// While the scene loads, the loading panel is open and buttons are blocked; two frames
		// later scene 4 is active and both are cleared.
		Assert.True (Abierto ("CargandoEscena"));
		Assert.True (mensajes.bloqueoBotones);
		Fotogramas (2);
		Assert.Equal (4, SceneManager.GetActiveScene ().buildIndex);
		Assert.False (Abierto ("CargandoEscena"));
		Assert.Equal (1, mensajes.varPantallaActual);
		Assert.False (mensajes.bloqueoBotones);
	}

	[Fact]
	public void UnaOpcionCerradaMuestraSuCandadoYSuMensajeYUnaAbiertaMueveLaCamara ()
	{
		Iniciar ();
		PlayerPrefs.SetString ("file_TipoRequerimientoOpcion_4", "3");
		PlayerPrefs.SetString ("file_MonedasRequeridasOpcion_4", "750");
		PlayerPrefs.SetString ("opcionDesbloqueada_2", "1");
		Fotogramas (3);
		// Option 4, with requirement type 3, shows the candadoTipo_3 padlock and its price of 750.
		Assert.True (Objeto ("opcion4.candadoTipo_3").activeSelf);
		Assert.False (Objeto ("opcion4.candadoAbierto").activeSelf);
		Assert.Equal ("750", C<TextMesh> ("opcion4.textoPrecio").text);
		Assert.True (Objeto ("opcion1.candadoAbierto").activeSelf);
		// Clicking a shut option opens its requirement message yet still records it as
		// opcionElegida.
		Ejecutar ("clic opcion4");
		Assert.True (Abierto ("MensajeOpcion_3"));
		Assert.Equal (4, PlayerPrefs.GetInt ("opcionElegida"));
		Fotogramas (10);
		// Option 2 is marked open, so its click moves the camera instead: screen 5, at x = 80.
		Ejecutar ("clic opcion2");
		Fotogramas (12);
		Assert.Equal (2, PlayerPrefs.GetInt ("opcionElegida"));
		Assert.Equal (5, mensajes.varPantallaActual);
		Assert.Equal (80f, Objeto ("Camara").transform.position.x);
	}

	[Fact]
	public void LaEncuestaVaPrimeroYConUnMensajeAbiertoNoSeMuestraElDelCandado ()
	{
		Iniciar ();
		PlayerPrefs.SetString ("mostrarEncuesta", "1");
		PlayerPrefs.SetString ("opcionDesbloqueada_3", "1");
		PlayerPrefs.SetString ("opcionDesbloqueada_5", "1");
		PlayerPrefs.SetString ("file_TipoRequerimientoOpcion_4", "3");
		Fotogramas (3);
		Ejecutar ("clic opcion2");
		// With mostrarEncuesta set, the first option click opens the survey whichever option it
		// was.
		Assert.True (Abierto ("MensajeEncuesta"));
		Fotogramas (10);
		PlayerPrefs.SetInt ("encuestaRealizada", 1);
		// Once encuestaRealizada is set, a click on shut option 4 must not open its padlock
		// message while another message is still open.
		Ejecutar ("clic opcion4");
		Assert.False (Abierto ("MensajeOpcion_3"));
		Ejecutar ("clic opcion3");
		Fotogramas (12);
		// Open options 3 and 5 lead to screens 6 and 3.
		Assert.Equal (6, mensajes.varPantallaActual);
		Ejecutar ("clic opcion5");
		Fotogramas (12);
		Assert.Equal (3, mensajes.varPantallaActual);
	}

	[Fact]
	public void ElMarcadorCuentaHastaElTotalYLasMonedasOElNivelAbrenOpciones ()
	{
		Iniciar ();
		PlayerPrefs.SetInt ("LEVEL", 3);
		PlayerPrefs.SetString ("monedasFactor", "50");
		PlayerPrefs.SetInt ("monedasConseguidas", 20);
		PlayerPrefs.SetString ("file_MonedasRequeridasOpcion_5", "175");
		PlayerPrefs.SetString ("file_TipoRequerimientoOpcion_6", "2");
		PlayerPrefs.SetString ("file_NivelRequeridoOpcion_6", "3");
		PlayerPrefs.SetString ("file_TipoRequerimientoOpcion_4", "6");
		Fotogramas (3);
		// Worked total: LEVEL 3 times monedasFactor 50, plus 20 coins earned, gives 3 × 50 + 20 =
		// 170.
		Assert.Equal (170, PlayerPrefs.GetInt ("monedasTotales"));
		EsperarQue (() => C<Text> ("Monedas").text == "170");
		// Option 5 needs 175 coins, so 170 leaves it shut; option 6, with requirement type 2,
		// needs level 3 and opens at LEVEL 3; option 4, with type 6, stays shut.
		Assert.Equal ("0", PlayerPrefs.GetString ("opcionDesbloqueada_5"));
		Assert.Equal ("1", PlayerPrefs.GetString ("opcionDesbloqueada_6"));
		Assert.Equal ("0", PlayerPrefs.GetString ("opcionDesbloqueada_4"));
		Assert.True (Objeto ("opcion5.candadoTipo_1").activeSelf);
		// A video adds 10 coins, giving 180, which reaches the 175 that option 5 needs, so it
		// opens at once.
		C<PG_ContadorDeMonedas> ("Monedas").darMonedas ("monedasPorVideo");
		Assert.Equal ("1", PlayerPrefs.GetString ("opcionDesbloqueada_5"));
		Assert.True (Objeto ("opcion5.candadoAbierto").activeSelf);
		EsperarQue (() => C<Text> ("Monedas").text == "180");
		PlayerPrefs.SetString ("premio", "24820");
		// A prize of 24820 takes 180 to 25000; the label is expected to jump straight to 15000 and
		// then count up to 25000.
		C<PG_ContadorDeMonedas> ("Monedas").darMonedas ("premio");
		Assert.Equal ("15000", C<Text> ("Monedas").text);
		EsperarQue (() => C<Text> ("Monedas").text == "25000");
	}

	[Fact]
	public void CadaEtiquetaMuestraSuCantidad ()
	{
		Iniciar ();
		PlayerPrefs.SetInt ("LEVEL", 4);
		Fotogramas (3);
		// With nothing stored, each label shows the default amount for its key, and
		// nivelConseguido shows LEVEL.
		Assert.Equal ("10", C<Text> ("monedasPorVideo").text);
		Assert.Equal ("100", C<Text> ("monedasPorEncuesta").text);
		Assert.Equal ("200", C<Text> ("monedasPorCompartir").text);
		Assert.Equal ("10", C<Text> ("monedasPorMiniJuego").text);
		Assert.Equal ("1", C<Text> ("monedasPorDisparoLaser").text);
		Assert.Equal ("500", C<Text> ("monedasPorDescarga").text);
		Assert.Equal ("4", C<Text> ("nivelConseguido").text);
	}

	[Fact]
	public void LaMusicaYLosEfectosSiguenLosAjustesYSusBotones ()
	{
		Arrancar ();
		PG_Control_Audio_Efectos audio = C<PG_Control_Audio_Efectos> ("Audio");
		// Sources are indexed in the order they were added to Audio; index 11 is the music and the
		// lower indexes are effects.
		List<AudioSource> fuentes = Objeto ("Audio").componentes.OfType<AudioSource> ().ToList ();
		Assert.True (fuentes [11].isPlaying);
		Assert.True (Objeto ("botonMusica.botonActivado").activeSelf);
		Ejecutar ("clic botonMusica");
		// Turning music off stores 0, swaps the button image and stops the music once; PlayMusica
		// must then not start it.
		Assert.Equal (0, PlayerPrefs.GetInt ("pg_reproducirMusica"));
		Assert.True (Objeto ("botonMusica.botonDesactivado").activeSelf);
		Assert.Equal (1, Veces ("[audio] stop musica"));
		audio.PlayMusica (0);
		Assert.False (fuentes [11].isPlaying);
		Ejecutar ("clic botonMusica");
		Assert.True (fuentes [11].isPlaying);
		Ejecutar ("clic botonAudio");
		// With effects off, PlayEfectoSonido leaves effect 4 silent.
		Assert.Equal (0, PlayerPrefs.GetInt ("pg_reproducirAudio"));
		audio.PlayEfectoSonido (4);
		Assert.False (fuentes [4].isPlaying);
		Ejecutar ("clic botonAudio");
		Assert.True (Objeto ("botonAudio.botonActivado").activeSelf);
		// A timed effect loops, and after 12 frames of 0.05 s, that is 0.6 s, past its 0.5 s, it
		// must have stopped.
		audio.PlayEfectoSonido (5, 0.5f);
		Assert.True (fuentes [5].isPlaying && fuentes [5].loop);
		Fotogramas (12);
		Assert.False (fuentes [5].isPlaying);
		int veces = Veces ("[audio] play musica");
		Ejecutar ("clic botonCargarOpcionElegida");
		Fotogramas (2);
		C<PG_Opciones_Visiones_Control> ("Opciones").BotonVolverMenu ();
		Fotogramas (2);
		// Going to the option scene and back adds two music starts and brings the stops to three
		// in total.
		Assert.Equal (veces + 2, Veces ("[audio] play musica"));
		Assert.Equal (3, Veces ("[audio] stop musica"));
		// With music off again, loading the option scene must start no music.
		Ejecutar ("clic botonMusica");
		Ejecutar ("clic botonCargarOpcionElegida");
		Fotogramas (2);
		Assert.Equal (veces + 2, Veces ("[audio] play musica"));
	}

	[Fact]
	public void CadaBotonDeMensajeAbreSuPanelYElDeCerrarLoCierra ()
	{
		Arrancar ();
		foreach (string mensaje in new[] { "Encuesta", "TiendaMonedas", "Valorar", "Compartir", "Consejos", "Advertencias", "MasJuegos", "Politica", "Configuracion", "Salir", "DescargarApps" }) {
			// Only DescargarApps opens a panel whose name does not follow the "Mensaje" + button
			// suffix pattern.
			string panel = mensaje == "DescargarApps" ? "MensajeDescargarAppsRecompensadas" : "Mensaje" + mensaje;
			Ejecutar ("clic botonMensaje" + mensaje);
			Assert.True (Abierto (panel));
			// Each open message sets the message counter to 1, and closing it sets it back to 0.
			Assert.Equal (1, PlayerPrefs.GetInt ("control_mensajes_general"));
			Fotogramas (10);
			Ejecutar ("clic botonCerrarMensajeNormal");
			Fotogramas (10);
			Assert.False (Abierto (panel));
			Assert.Equal (0, PlayerPrefs.GetInt ("control_mensajes_general"));
		}
	}

	[Fact]
	public void CerrarReabreElAnteriorEscapeCierraYElBloqueoDetieneLosBotones ()
	{
		Arrancar ();
		Ejecutar ("clic botonMensajeConfiguracion");
		// A second message button clicked before the first message has had its frames opens
		// nothing.
		Ejecutar ("clic botonMensajeConsejos");
		Assert.False (Abierto ("MensajeConsejos"));
		Fotogramas (10);
		Ejecutar ("clic botonMensajePolitica");
		Fotogramas (10);
		// With time to settle, Politica replaces Configuracion, and closing Politica brings
		// Configuracion back.
		Assert.False (Abierto ("MensajeConfiguracion"));
		Assert.True (Abierto ("MensajePolitica"));
		Assert.Equal (1, PlayerPrefs.GetInt ("control_mensajes_general"));
		Ejecutar ("clic botonCerrarMensajeNormal");
		Fotogramas (10);
		Assert.False (Abierto ("MensajePolitica"));
		Assert.True (Abierto ("MensajeConfiguracion"));
		// Escape closes the open message and resets the counter without reopening another.
		Ejecutar ("tecla Escape");
		Fotogramas (10);
		Assert.False (Abierto ("MensajeConfiguracion"));
		Assert.Equal (0, PlayerPrefs.GetInt ("control_mensajes_general"));
		Ejecutar ("clic botonMensajeConfiguracion");
		Fotogramas (10);
		// With alCerrarAbrirMensajeAnterior off, closing Politica must not bring Configuracion
		// back.
		C<PG_Control_Botones_General> ("botonMensajePolitica").alCerrarAbrirMensajeAnterior = false;
		Ejecutar ("clic botonMensajePolitica");
		Fotogramas (10);
		Ejecutar ("clic botonCerrarMensajeNormal");
		Fotogramas (10);
		Ejecutar ("clic botonCerrarMensajeNormal");
		Assert.False (Abierto ("MensajeConfiguracion"));
		// bloqueoBotones normally stops button clicks, but forzarAunConBloqueoDeBotones lets this
		// one through.
		mensajes.bloqueoBotones = true;
		C<PG_Control_Botones_General> ("botonMensajeSalir").forzarAunConBloqueoDeBotones = true;
		Ejecutar ("clic botonMensajeSalir");
		Assert.True (Abierto ("MensajeSalir"));
	}

	[Fact]
	public void LosBotonesAbrenEscenasPorNombreNumeroORecargaYMuevenLaCamara ()
	{
		Arrancar ();
		PG_Control_Botones_General mover = C<PG_Control_Botones_General> ("botonMoverCamara");
		// Zone 6 puts the camera at x = 100.
		mover.zonaDestinoCamara = 6;
		Ejecutar ("clic botonMoverCamara");
		Fotogramas (12);
		Assert.Equal (100f, Objeto ("Camara").transform.position.x);
		mover.moverCamaraAZona = false;
		// A free move takes the camera to the given x and y and keeps z at -10.
		mover.moverCamaraLibremente = true;
		mover.destinoCamaraX = 7f;
		mover.destinoCamaraY = 3f;
		Ejecutar ("clic botonMoverCamara");
		Fotogramas (12);
		Assert.Equal ("(7, 3, -10)", Objeto ("Camara").transform.position.ToString ());
		Ejecutar ("clic botonAbrirEscena");
		Fotogramas (2);
		// botonAbrirEscena loads PGMenu, scene 1, so the count reaches 2 with the start-up load.
		Assert.Equal (2, Veces ("[scene] 1 PGMenu"));
		PlayerPrefs.SetInt ("opcionElegida", 3);
		// Stored option 3 opens scene 5 with numeroOpcionEscena set to 3.
		Ejecutar ("clic botonCargarOpcionElegida");
		Fotogramas (2);
		Assert.Equal (5, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (3, C<PG_Opciones_Visiones_Control> ("Opciones").numeroOpcionEscena);
		// With these arguments, CargarEscena loads scene 5 a second time and asks for an
		// interstitial, which has none to show.
		mensajes.CargarEscena (true, false, false, "", 0, true, false, false);
		Fotogramas (2);
		Assert.Equal (2, Veces ("[scene] 5 "));
		Assert.Equal (1, Veces ("[AdinCube] no interstitial to show"));
	}

	[Fact]
	public void ValorarPoliticaYSalir ()
	{
		Arrancar ();
		Ejecutar ("clic botonMensajeValorar");
		Fotogramas (10);
		// With cerrarMensajeActual set, the rate button opens the store link and also closes the
		// rating message.
		C<PG_Control_Botones_General> ("botonValorar").cerrarMensajeActual = true;
		Ejecutar ("clic botonValorar");
		Assert.Equal (1, Veces ("[OpenURL] http://127.0.0.1:8000/tienda?id=vision"));
		Fotogramas (10);
		Assert.False (Abierto ("MensajeValorar"));
		Ejecutar ("clic botonMostrarPolitica");
		Assert.Equal (1, Veces ("[OpenURL] http://127.0.0.1:8000/politica"));
		// The exit button reaches Application.Quit, which sets saliendo here.
		Ejecutar ("clic botonSalirDeLaAplicacion");
		Assert.True (Application.saliendo);
	}

	[Fact]
	public void CompartirAbreLaHojaConLaLinea56YPagaSoloLaPrimeraVez ()
	{
		Arrancar ();
		Ejecutar ("clic botonCompartir");
		Assert.Equal (1, Veces ("[Android] com.ari.tool.UnityAndroidTool.share(Titulo_Sin_Espacios |  | Look into the dark with this night vision camera: http://127.0.0.1:8000/tienda?id=vision&referrer=utm_source%3DCompartir%26utm_medium%3DShare)"));
		// Sharing opens the share sheet and pays 200 coins, and a second share pays nothing more.
		Assert.Equal (200, PlayerPrefs.GetInt ("monedasConseguidas"));
		Ejecutar ("clic botonCompartir");
		Assert.Equal (200, PlayerPrefs.GetInt ("monedasConseguidas"));
	}
}
