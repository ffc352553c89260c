// Start-up, remote configuration, icon download, the internet date and the analytics calls.
using System;
using System.Text;
using NatCamU.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PruebasArranque : Partida
{
	/// <summary>
	/// Values set between Iniciar and the first frame stand as a stored file, so start-up must keep
	/// monedasPorVideo at 25 and fill only missing keys, such as monedasPorCompartir with 200; the
	/// message counter is expected back at 0 and the session number at 1.
	/// </summary>
	[Fact]
	public void ElArranqueEscribeSoloLoQueFaltaCuentaLaSesionYAbreElMenu ()
	{
		Iniciar ();
		PlayerPrefs.SetString ("monedasPorVideo", "25");
		PlayerPrefs.SetInt ("control_mensajes_general", 3);
		Fotogramas (3);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal ("25", PlayerPrefs.GetString ("monedasPorVideo"));
		Assert.Equal ("200", PlayerPrefs.GetString ("monedasPorCompartir"));
		Assert.Equal (1, PlayerPrefs.GetInt ("file_Opcion_1_Candado_4"));
		Assert.Equal (0, PlayerPrefs.GetInt ("file_Opcion_1_Candado_5"));
		Assert.Equal ("null", PlayerPrefs.GetString ("fechaPrimeraSesion"));
		Assert.Equal (0, PlayerPrefs.GetInt ("control_mensajes_general"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SI_numeroSesion"));
		Assert.Equal (1, Veces ("[analytics] session started"));
		Assert.True (Objeto ("opcion2.candadoTipo_1").activeSelf);
		// Two shares are needed for option 2: after the first its flag still reads "0", and after
		// the second its open padlock shows.
		C<PG_ContadorDeMonedas> ("Monedas").darMonedas ("monedasPorCompartir");
		Assert.Equal ("0", PlayerPrefs.GetString ("opcionDesbloqueada_2"));
		C<PG_ContadorDeMonedas> ("Monedas").darMonedas ("monedasPorCompartir");
		Assert.True (Objeto ("opcion2.candadoAbierto").activeSelf);
		// VolverAIniciar saves and restarts, so a session number of 2 and monedasPorVideo still at
		// 25 show that both outlive a run.
		VolverAIniciar ();
		Fotogramas (3);
		Assert.Equal (2, PlayerPrefs.GetInt ("SI_numeroSesion"));
		Assert.Equal ("25", PlayerPrefs.GetString ("monedasPorVideo"));
	}

	[Fact]
	public void ElPrimerFicheroRemotoBuenoQuedaEnPlayerPrefsAntesDeAbrirElMenu ()
	{
		using Servidor servidor = new Servidor ();
		// The body mixes CRLF and LF endings and holds a line with no '=', which the reading must
		// skip while still storing the keys around it.
		servidor.ficheros ["conf.txt"] = Encoding.UTF8.GetBytes ("monedasPorVideo=25\r\nfile_Opcion_2_Candado_5=1\nsin clave\ndiasParaDesbloquearCandadosFuncionalidades=7\nfile_MonedasRequeridasOpcion_4=300\n");
		// falta.txt is not among the server's files, so the first URL gets a 404 and every value
		// has to come from the second.
		Iniciar ("urlFichero1=" + servidor.url + "falta.txt", "urlFichero2=" + servidor.url + "conf.txt");
		EsperarQue (() => Veces ("lecturaTerminada: 0") == 1);
		Assert.Equal ("25", PlayerPrefs.GetString ("monedasPorVideo"));
		Assert.Equal (1, PlayerPrefs.GetInt ("file_Opcion_2_Candado_5"));
		Assert.Equal (7, PlayerPrefs.GetInt ("diasParaDesbloquearCandadosFuncionalidades"));
		Fotogramas (2);
		// Scene 1 must load exactly once, and the option 4 price label must show the remote 300.
		Assert.Equal (1, Veces ("[scene] 1 "));
		Assert.Equal ("300", C<TextMesh> ("opcion4.textoPrecio").text);
		// A further reading that carries monedasPorVideo=50 must leave the stored 25 in place, so
		// only the first good file counts.
		C<PG_Manager_Preload> ("Precarga").lecturaTerminada (0, "monedasPorVideo=50", 2);
		Assert.Equal ("25", PlayerPrefs.GetString ("monedasPorVideo"));
	}

	[Fact]
	public void ConUnFalloElMenuEsperaYConDosSeAbreIgual ()
	{
		using Servidor servidor = new Servidor ();
		// The server never answers "lento" and gives 404 for falta.txt, so one reading fails and
		// the other never ends; twenty more frames must not open the menu.
		Iniciar ("urlFichero1=" + servidor.url + "falta.txt", "urlFichero2=" + servidor.url + "lento");
		EsperarQue (() => Veces ("lecturaTerminada: 1") == 1);
		Fotogramas (20);
		Assert.Equal (0, Veces ("[scene] 1 "));
		// With both URLs giving 404 after the restart, the menu is expected to open anyway.
		VolverAIniciar ("urlFichero1=" + servidor.url + "falta.txt", "urlFichero2=" + servidor.url + "falta2.txt");
		EsperarQue (() => Veces ("[scene] 1 ") == 1);
	}

	[Fact]
	public void CadaIconoConUrlSeDescargaComoSprite ()
	{
		using Servidor servidor = new Servidor ();
		// The served bytes are expected to load as a 2 by 3 sprite.
		servidor.ficheros ["icono.png"] = Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAIAAAADCAIAAAA2iEnWAAAAC0lEQVR4nGNgwAIAABUAAapll8QAAAAASUVORK5CYII=");
		Iniciar ();
		PlayerPrefs.SetString ("file_UrlMiniIconoImagen_2", servidor.url + "icono.png");
		PlayerPrefs.SetString ("file_UrlMiniIconoImagen_4", servidor.url + "falta.png");
		EsperarQue (() => Veces ("COMPROBACION DE ICONOS TERMINADA") == 1);
		PG_Manager_Preload precarga = C<PG_Manager_Preload> ("Precarga");
		// Icon indexes are one below the key suffix: suffix 2 fills wwwSprite[1] and
		// imagenCargada[1], the 404 for suffix 4 leaves imagenCargada[3] false, and an index with
		// no URL stays null.
		Assert.Equal (2f, precarga.wwwSprite [1].rect.width);
		Assert.Equal (3f, precarga.wwwSprite [1].rect.height);
		Assert.True (precarga.imagenCargada [1]);
		Assert.Null (precarga.wwwSprite [0]);
		Assert.False (precarga.imagenCargada [3]);
	}

	[Fact]
	public void LaFechaDaElRegaloUnaVezPorFechaYAbreOpcionesYCandadosPorDias ()
	{
		using Servidor servidor = new Servidor ();
		// An empty path gives an empty 200 response, so the request to hostFecha succeeds and the
		// response's Date header supplies the date.
		servidor.ficheros [""] = new byte[0];
		Iniciar ("hostFecha=" + servidor.url);
		// Option 4 needs 0 days and opens on the first day; option 5, with requirement type 6 and
		// 3 days, stays shut with 3 days left.
		PlayerPrefs.SetString ("file_NumeroDiasOpcion_4", "0");
		PlayerPrefs.SetString ("file_TipoRequerimientoOpcion_5", "6");
		PlayerPrefs.SetString ("file_NumeroDiasOpcion_5", "3");
		EsperarQue (() => Veces ("despues de analizar fecha") == 1);
		string hoy = PlayerPrefs.GetString ("fechaPrimeraSesion");
		Assert.Equal (hoy, PlayerPrefs.GetString ("fechaUltimaSesion"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("monedasConseguidas"));
		Assert.True (Objeto ("Mensajes.MensajeRegalo").activeSelf);
		Assert.Equal ("1", PlayerPrefs.GetString ("opcionDesbloqueada_4"));
		Assert.Equal ("0", PlayerPrefs.GetString ("opcionDesbloqueada_5"));
		Assert.Equal (3, PlayerPrefs.GetInt ("diasQueFaltanOpcion_5"));
		Assert.Equal (0, PlayerPrefs.GetInt ("file_Opcion_1_Candado_5"));
		Assert.Equal (5, PlayerPrefs.GetInt ("diasQueFaltanFuncionalidades"));

		// Moving the first session back five days lets option 5's 3 days pass, while the gift
		// stays at 1000 coins because the last session already holds the same date.
		PlayerPrefs.SetString ("fechaPrimeraSesion", Convert.ToDateTime (hoy).AddDays (-5).ToShortDateString ());
		VolverAIniciar ("hostFecha=" + servidor.url);
		EsperarQue (() => Veces ("despues de analizar fecha") == 2);
		Assert.Equal (1000, PlayerPrefs.GetInt ("monedasConseguidas"));
		Assert.Equal ("1", PlayerPrefs.GetString ("opcionDesbloqueada_5"));
		Assert.Equal (1, PlayerPrefs.GetInt ("file_Opcion_6_Candado_9"));
	}

	[Fact]
	public void AlSalirSeEnvianLosDisparosLaserAcumulados ()
	{
		Iniciar ();
		PlayerPrefs.SetInt ("disparosLaserAcumulados", 7);
		Fotogramas (3);
		// After OnApplicationQuit is delivered, the seven stored laser shots must be reported in
		// one analytics event.
		Motor.Enviar ("OnApplicationQuit");
		Assert.Equal (1, Veces ("[analytics] event Laser DisparosLaser Disparos 7"));
	}
}
