/*
 * Fills PlayerPrefs with the inspector defaults for coins, ads, the laser, the daily gift,
 * unlockable options and mini icons, then fetches a configuration text from two URLs and opens
 * scene 1 once the replies settle the outcome. Awake runs first and writes most keys only when
 * they are missing, so values saved by earlier sessions or by the remote configuration survive
 * restarts; a handful of counters, URLs and strings are rewritten on every launch. Start then runs
 * both reads at once, and each reply calls lecturaTerminada. That method uses ficheroCargado under
 * a lock to act on the first success, or on a second failure. Both branches start
 * DescargarSpritesInternet, which fetches up to nine icons, one after another, into arrays held by
 * this persistent object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// This loads on start-up. Awake writes the first-run defaults and counts the session. When the read
/// finishes, lecturaTerminada applies the remote configuration file, starts the icon download and
/// opens scene 1.
/// </summary>
public class PG_Manager_Preload : PG_Clase_Comunicadora, CGUtilidadesGeneral.ILeeFicheroRemoto
{

	/*  ****   CONFIGURACION MANUAL  ****     */
	public string urlAplicacion; //URL de TIENDA  
	/// <summary>
	/// urlAplicacion, urlFacebook and urlDesarrollador are copied into PlayerPrefs unconditionally
	/// near the end of Awake, so an inspector change reaches existing installs on the next launch;
	/// urlPoliticaPrivacidad goes to the key politicaPrivacidad only when that key is absent.
	/// </summary>
	public string urlFacebook;
	public string urlDesarrollador;
	public string urlPoliticaPrivacidad; // URL POLITICA DE PRIVCIDAD

	[Space]
	public string urlFichero1;
	/// <summary>
	/// Start requests urlFichero1 and urlFichero2 at the same time, with indices 1 and 2.
	/// lecturaTerminada applies whichever reply first reports estado 0, so the order in which
	/// replies arrive decides which file's text is parsed, not the index.
	/// </summary>
	public string urlFichero2; //Cuando este esté OK se asume válido, sino se coge el primero
	[Space]
	public int diasParaDesbloquearCandadosFuncionalidades; //Si  quiero que se desbloquen cada 5 dias se pone 5 por defecto
	[Space]
	public int[]  file_Opcion_1_Candado;
	public int[]  file_Opcion_2_Candado;
	public int[]  file_Opcion_3_Candado;
	public int[]  file_Opcion_4_Candado;
	public int[]  file_Opcion_5_Candado;
	public int[]  file_Opcion_6_Candado;

	/// <summary>
	/// Text form of darMonedasPorDisparoLaser, set to "1" or "0" in Awake because that setting is
	/// stored with SetString.
	/// </summary>
	string boleanoLaser;

	/// <summary>
	/// Indexed 0 to 8 by DescargarSpritesInternet, where slot i holds the icon whose URL key ends
	/// in i+1. wwwSprite and imagenCargada are serialized by Unity, so their inspector length must
	/// stay at least 9 or the loop throws.
	/// </summary>
	public WWW[] wwwImagen = new WWW[9];
	public Sprite[] wwwSprite = new Sprite[9];
	public bool[] imagenCargada = new bool[9];

	/*  ****   FIN CONFIGURACION MANUAL     ****     */

	//  ****   CONFIGURACION AUTOMATICA DE PLAYERPREFS  ****     //
	public string tituloAplicacion = "Titulo_Sin_Espacios";
												//NO TOCARLOS -SE VINCULA CON EL CONFIGURADOR DE LA WEBAPP

	[Space]
	public string mostrarBannerEnOpciones = "0";//TOCAR//
	/// <summary>
	/// Several settings are stored under keys that differ from the field name:
	/// mostrarBannerEnOpciones under mostrarBannerOpciones, this one under
	/// file_MostrarAdsFinalOpcion, and porcentajeMostarAdsFinalOpcion under
	/// file_FrecuenciaMostrarAdsFinalOpcion.
	/// </summary>
	public string mostarAdsFinalOpcion = "1";//TOCAR//
	public string porcentajeMostarAdsFinalOpcion = "101";//TOCAR//
	/// <summary>
	/// Stored under numero_partidas_anuncios_minijuego, only on first run.
	/// </summary>
	public string numeroPartidasParaAnuncioMiniJuego = "10";//TOCAR
	[Space]
	public string mostrarEncuesta = "0"; //TOCAR//
	[Space]
	public string monedasPorCompartir = "200";//TOCAR//
	/// <summary>
	/// Numeric settings in this group are strings and go into PlayerPrefs through SetString, so
	/// code that reads them must use GetString and parse the text.
	/// </summary>
	public string monedasPorVideo = "10";//TOCAR//
	public string monedasPorDescarga = "500";//TOCAR//
	public string monedasPorEncuesta = "100";//TOCAR//

	public string monedasFactor = "10";//TOCAR//
	public string monedasDisparoLaser = "1";//TOCAR//
	/// <summary>
	/// A bool in the inspector, but stored as the text "1" or "0" through boleanoLaser, like the
	/// other string flags.
	/// </summary>
	public bool darMonedasPorDisparoLaser = true;//TOCAR//

	public string cantidadEnergiaLaser = "500";//TOCAR
	public string cantidadMonedasRegaloLaser = "150";//TOCAR
	[Space]
	public string activarRegaloDiario = "1";
	public string cantidadMonedasRegaloDiario = "1000";
	//
	public string activarOpcionPorDias = "1";
	/// <summary>
	/// Written under cantidadDiasOpcion only on first run, next to activarOpcionPorDias and the
	/// desbloqueadaOpcionPorDias flag, which Awake starts at "0".
	/// </summary>
	public string cantidadDiasOpcion = "19";
	[Space]
	public string opcionDesbloqueada_1 = "1";
	public string opcionDesbloqueada_2 = "0";
	public string opcionDesbloqueada_3 = "0";
	public string opcionDesbloqueada_4 = "0";
	public string opcionDesbloqueada_5 = "0";
	public string opcionDesbloqueada_6 = "0";
	public string opcionDesbloqueada_7 = "0";
	public string opcionDesbloqueada_8 = "0";
	public string opcionDesbloqueada_9 = "0";
	[Space]
	public string file_UrlMiniIconoImagen_1 = "null";
	/// <summary>
	/// The literal text "null" marks an icon slot without a URL. DescargarSpritesInternet compares
	/// against exactly that string and skips the slot, so any other text is treated as a URL and
	/// downloaded.
	/// </summary>
	public string file_UrlMiniIconoImagen_2 = "null";
	public string file_UrlMiniIconoImagen_3 = "null";
	public string file_UrlMiniIconoImagen_4 = "null";
	public string file_UrlMiniIconoImagen_5 = "null";
	public string file_UrlMiniIconoImagen_6 = "null";
	public string file_UrlMiniIconoImagen_7 = "null";
	public string file_UrlMiniIconoImagen_8 = "null";
	public string file_UrlMiniIconoImagen_9 = "null";
	[Space]
	public string file_PNMiniIconoApp_1 = "null";
	public string file_PNMiniIconoApp_2 = "null";
	public string file_PNMiniIconoApp_3 = "null";
	public string file_PNMiniIconoApp_4 = "null";
	public string file_PNMiniIconoApp_5 = "null";
	public string file_PNMiniIconoApp_6 = "null";
	public string file_PNMiniIconoApp_7 = "null";
	public string file_PNMiniIconoApp_8 = "null";
	public string file_PNMiniIconoApp_9 = "null";
	[Space]
	public string file_MonedasRequeridasOpcion_1 = "0";
	public string file_MonedasRequeridasOpcion_2 = "0";
	public string file_MonedasRequeridasOpcion_3 = "0";
	public string file_MonedasRequeridasOpcion_4 = "0";
	public string file_MonedasRequeridasOpcion_5 = "0";
	public string file_MonedasRequeridasOpcion_6 = "0";
	public string file_MonedasRequeridasOpcion_7 = "0";
	public string file_MonedasRequeridasOpcion_8 = "0";
	public string file_MonedasRequeridasOpcion_9 = "0";
	[Space]
	public string file_NivelRequeridoOpcion_1 = "0";
	public string file_NivelRequeridoOpcion_2 = "0";
	public string file_NivelRequeridoOpcion_3 = "0";
	public string file_NivelRequeridoOpcion_4 = "0";
	public string file_NivelRequeridoOpcion_5 = "0";
	public string file_NivelRequeridoOpcion_6 = "0";
	public string file_NivelRequeridoOpcion_7 = "0";
	public string file_NivelRequeridoOpcion_8 = "0";
	public string file_NivelRequeridoOpcion_9 = "0";
	[Space]
	public string file_AppRequeridaOpcion_1 = "null";
	public string file_AppRequeridaOpcion_2 = "null";
	public string file_AppRequeridaOpcion_3 = "null";
	public string file_AppRequeridaOpcion_4 = "null";
	public string file_AppRequeridaOpcion_5 = "null";
	public string file_AppRequeridaOpcion_6 = "null";
	public string file_AppRequeridaOpcion_7 = "null";
	public string file_AppRequeridaOpcion_8 = "null";
	public string file_AppRequeridaOpcion_9 = "null";
	[Space]
	public string file_TipoRequerimientoOpcion_1 = "1";
	public string file_TipoRequerimientoOpcion_2 = "1";
	public string file_TipoRequerimientoOpcion_3 = "1";
	public string file_TipoRequerimientoOpcion_4 = "1";
	public string file_TipoRequerimientoOpcion_5 = "1";
	public string file_TipoRequerimientoOpcion_6 = "1";
	public string file_TipoRequerimientoOpcion_7 = "1";
	public string file_TipoRequerimientoOpcion_8 = "1";
	public string file_TipoRequerimientoOpcion_9 = "1";
	[Space]
	public string file_NumeroDiasOpcion_1 = "0";
	/// <summary>
	/// Awake parses these texts with int.Parse to seed diasQueFaltanOpcion_N, so each must hold a
	/// whole number.
	/// </summary>
	public string file_NumeroDiasOpcion_2 = "0";
	public string file_NumeroDiasOpcion_3 = "0";
	public string file_NumeroDiasOpcion_4 = "0";
	public string file_NumeroDiasOpcion_5 = "0";
	public string file_NumeroDiasOpcion_6 = "0";
	public string file_NumeroDiasOpcion_7 = "0";
	public string file_NumeroDiasOpcion_8 = "0";
	public string file_NumeroDiasOpcion_9 = "0";

	#region private
	/// <summary>
	/// Serializes the body of lecturaTerminada, so the two replies are handled one at a time.
	/// </summary>
	private readonly object lock_ = new object();
	/// <summary>
	/// Outcome of the replies so far: -1 before any reply, 0 once a file has been applied, and
	/// otherwise the estado of a failed reply.
	/// </summary>
	private int ficheroCargado = -1;
	#endregion

	/// <summary>
	/// Start runs after Awake, so every default is already in PlayerPrefs before either reply can
	/// reach AnalizarConfigurador. Both reads are started in the same frame and may finish in
	/// either order.
	/// </summary>
	void Start(){
		CGUtilidadesGeneral.GAEmpezarSesion (); //PARA SABER CUANDO SE EMPIEZA LA SESION
		StartCoroutine (CGUtilidadesGeneral.LeerFicheroRemoto (this, urlFichero1, 1));
		StartCoroutine (CGUtilidadesGeneral.LeerFicheroRemoto (this, urlFichero2, 2));

	}

	/// <summary>
	/// Sends the saved laser-shot total as the event value. Awake seeds the key with 0, so a
	/// session that never changed it sends 0.
	/// </summary>
	void OnApplicationQuit() {
		CGUtilidadesGeneral.GAEvento("Laser","DisparosLaser","Disparos", PlayerPrefs.GetInt("disparosLaserAcumulados"));
	}

	/// <summary>
	/// Most blocks follow one rule: write the inspector default only if the key is absent, so a
	/// returning player keeps saved progress and any values the remote configuration stored. These
	/// keys are written on every launch instead: the reset counters, monedasLibremente, the two utm
	/// strings, three URLs and the incremented session number.
	/// </summary>
	void Awake() {
		// The object must outlive the scene change in lecturaTerminada. Otherwise the remote-file
		// callback and the icon coroutine would lose their owner when scene 1 loads.
		DontDestroyOnLoad(this);

		// Each loop runs over whatever length its inspector array has, and the keys are 1-based
		// (see the example on the fields).
		for (int i=0; i<file_Opcion_1_Candado.Length; i++) {	//Opc1
			if(!PlayerPrefs.HasKey("file_Opcion_1_Candado_"+(i+1).ToString())){
				PlayerPrefs.SetInt("file_Opcion_1_Candado_"+(i+1).ToString(),file_Opcion_1_Candado[i]);
			}
		}
		for (int i=0; i<file_Opcion_2_Candado.Length; i++) {	//Opc2
			if(!PlayerPrefs.HasKey("file_Opcion_2_Candado_"+(i+1).ToString())){
				PlayerPrefs.SetInt("file_Opcion_2_Candado_"+(i+1).ToString(),file_Opcion_2_Candado[i]);
			}
		}
		for (int i=0; i<file_Opcion_3_Candado.Length; i++) {	//Opc3
			if(!PlayerPrefs.HasKey("file_Opcion_3_Candado_"+(i+1).ToString())){
				PlayerPrefs.SetInt("file_Opcion_3_Candado_"+(i+1).ToString(),file_Opcion_3_Candado[i]);
			}
		}
		for (int i=0; i<file_Opcion_4_Candado.Length; i++) {	//Opc4
			if(!PlayerPrefs.HasKey("file_Opcion_4_Candado_"+(i+1).ToString())){
				PlayerPrefs.SetInt("file_Opcion_4_Candado_"+(i+1).ToString(),file_Opcion_4_Candado[i]);
			}
		}
		for (int i=0; i<file_Opcion_5_Candado.Length; i++) {	//Opc5
			if(!PlayerPrefs.HasKey("file_Opcion_5_Candado_"+(i+1).ToString())){
				PlayerPrefs.SetInt("file_Opcion_5_Candado_"+(i+1).ToString(),file_Opcion_5_Candado[i]);
			}
		}
		for (int i=0; i<file_Opcion_6_Candado.Length; i++) {	//Opc6
			if(!PlayerPrefs.HasKey("file_Opcion_6_Candado_"+(i+1).ToString())){
				PlayerPrefs.SetInt("file_Opcion_6_Candado_"+(i+1).ToString(),file_Opcion_6_Candado[i]);
			}
		}

// Like the lock arrays above, this value is fixed at first run unless something else overwrites
// the key.
if(!PlayerPrefs.HasKey("diasParaDesbloquearCandadosFuncionalidades")){
			PlayerPrefs.SetInt("diasParaDesbloquearCandadosFuncionalidades",diasParaDesbloquearCandadosFuncionalidades);
		}//Devolución para valorar los candados que están bloqueados por días
		//Linterna virtual
		if(!PlayerPrefs.HasKey("disparosLaserAcumulados")){
			PlayerPrefs.SetInt("disparosLaserAcumulados",0);
		}
			if(!PlayerPrefs.HasKey("vibrarLaser")){
			PlayerPrefs.SetInt("vibrarLaser",1);
		}
		if(!PlayerPrefs.HasKey("luzLaser")){
			PlayerPrefs.SetInt("luzLaser",1);
		}
		// This must run before the darMonedasPorDisparoLaser block below, which stores
		// boleanoLaser.
		if (darMonedasPorDisparoLaser) {
			boleanoLaser ="1";
		} else {
			boleanoLaser ="0";
		}
		if(!PlayerPrefs.HasKey("cantidadMonedasRegaloLaser")){
			PlayerPrefs.SetString("cantidadMonedasRegaloLaser",cantidadMonedasRegaloLaser);
		}
		if(!PlayerPrefs.HasKey("cantidadEnergiaLaser")){
			PlayerPrefs.SetString("cantidadEnergiaLaser",cantidadEnergiaLaser);
		}
		if(!PlayerPrefs.HasKey("darMonedasPorDisparoLaser")){
			PlayerPrefs.SetString("darMonedasPorDisparoLaser",boleanoLaser);
		}
		if(!PlayerPrefs.HasKey("monedasDisparoLaser")){
			PlayerPrefs.SetString("monedasDisparoLaser",monedasDisparoLaser);
		}
		// Reset to 0 on every launch, unlike the guarded keys around it.
		PlayerPrefs.SetInt("obtenidaFechaActual",0); //Lo igualo a 1 en el script PG_RegaloDiario.cs
		//Regalo Diario
		if(!PlayerPrefs.HasKey("activarRegaloDiario")){
			PlayerPrefs.SetString("activarRegaloDiario",activarRegaloDiario);
		}
		if(!PlayerPrefs.HasKey("cantidadMonedasRegaloDiario")){
			PlayerPrefs.SetString("cantidadMonedasRegaloDiario",cantidadMonedasRegaloDiario);
		}
		if(!PlayerPrefs.HasKey("fechaUltimaSesion")){
			// The text "null" stands for no date saved yet; fechaPrimeraSesion below uses the same
			// marker.
			PlayerPrefs.SetString("fechaUltimaSesion","null");
		}
		//Activar funciones por días
		if(!PlayerPrefs.HasKey("activarOpcionPorDias")){
			PlayerPrefs.SetString("activarOpcionPorDias",activarOpcionPorDias);
		}
		if(!PlayerPrefs.HasKey("cantidadDiasOpcion")){
			PlayerPrefs.SetString("cantidadDiasOpcion",cantidadDiasOpcion);
		}
		if(!PlayerPrefs.HasKey("fechaPrimeraSesion")){
			PlayerPrefs.SetString("fechaPrimeraSesion","null");
		}
		if(!PlayerPrefs.HasKey("desbloqueadaOpcionPorDias")){//1 si está ya desbloqueada la opción
			PlayerPrefs.SetString("desbloqueadaOpcionPorDias","0");
		}
		//Mantener baner
		if(!PlayerPrefs.HasKey("mostrarBannerOpciones")){
			PlayerPrefs.SetString("mostrarBannerOpciones",mostrarBannerEnOpciones);
		}
		//InicializarVersionApp
		if(!PlayerPrefs.HasKey("file_VApp")){
			// file_VApp, file_VFile and file_Server start at "0" and are written here only on
			// first run.
			PlayerPrefs.SetString("file_VApp","0");
		}   
		if(!PlayerPrefs.HasKey("file_VFile")){
			PlayerPrefs.SetString("file_VFile","0");
		} 
		if(!PlayerPrefs.HasKey("file_Server")){
			PlayerPrefs.SetString("file_Server","0");
		} 
		if(!PlayerPrefs.HasKey("tituloJuego")){
			// tituloAplicacion is stored as tituloJuego only on first run, while the utm strings
			// further down read the field directly on every launch.
			PlayerPrefs.SetString("tituloJuego",tituloAplicacion);
		}
		//Inicializar Audio
		if(!PlayerPrefs.HasKey("pg_reproducirMusica")){
			PlayerPrefs.SetInt("pg_reproducirMusica",1);
		}
		if(!PlayerPrefs.HasKey("pg_reproducirAudio")){
			PlayerPrefs.SetInt("pg_reproducirAudio",1);
		}
		//Inicializar Valores para moendas virtuales
		if(!PlayerPrefs.HasKey("haCompartido")){
			PlayerPrefs.SetInt("haCompartido",0);
		}
		if(!PlayerPrefs.HasKey("monedasPorCompartir")){
			PlayerPrefs.SetString("monedasPorCompartir",monedasPorCompartir);
		}
		if(!PlayerPrefs.HasKey("monedasPorVideo")){
			PlayerPrefs.SetString("monedasPorVideo",monedasPorVideo);
		}
		if(!PlayerPrefs.HasKey("monedasPorDescarga")){
			PlayerPrefs.SetString("monedasPorDescarga",monedasPorDescarga);
		}
		if(!PlayerPrefs.HasKey("monedasPorEncuesta")){
			PlayerPrefs.SetString("monedasPorEncuesta",monedasPorEncuesta);
		}
		if(!PlayerPrefs.HasKey("monedasFactor")){
			PlayerPrefs.SetString("monedasFactor",monedasFactor);
		}
		if(!PlayerPrefs.HasKey("monedasTotales")){
			PlayerPrefs.SetInt("monedasTotales",0);
		}
		if(!PlayerPrefs.HasKey("monedasMinijuego")){
			PlayerPrefs.SetInt("monedasMinijuego",0); //Monedas conseguidas este mismo día
		}
		if(!PlayerPrefs.HasKey("monedasConseguidas")){
			PlayerPrefs.SetInt("monedasConseguidas",0); //Monedas que lleva conseguidas en total
		}
		// Written as "1" on every launch, whatever value a previous session saved.
		PlayerPrefs.SetString("monedasLibremente","1");//Monedas conseguidas libremente para ver en opciones
		//Inicializar Valores para encuesta
		if(!PlayerPrefs.HasKey("encuestaRealizada")){
			PlayerPrefs.SetInt("encuestaRealizada",0);
		}
		if(!PlayerPrefs.HasKey("mostrarEncuesta")){
			PlayerPrefs.SetString("mostrarEncuesta",mostrarEncuesta);
		}
		//Inicializar Valores para los anuncios del minijuego
		if(!PlayerPrefs.HasKey("numero_partidas_anuncios_minijuego")){
			PlayerPrefs.SetString("numero_partidas_anuncios_minijuego",numeroPartidasParaAnuncioMiniJuego);
		}
		//Para gestioanr número de mensajes que se esta mostrando
		PlayerPrefs.SetInt("control_mensajes_general",0);

		//Para valorar si se muestran o no adnuncios el final de una opción de la franquicia
		if(!PlayerPrefs.HasKey("file_MostrarAdsFinalOpcion")){
			PlayerPrefs.SetString("file_MostrarAdsFinalOpcion",mostarAdsFinalOpcion);
		}
		if(!PlayerPrefs.HasKey("file_FrecuenciaMostrarAdsFinalOpcion")){
			PlayerPrefs.SetString("file_FrecuenciaMostrarAdsFinalOpcion",porcentajeMostarAdsFinalOpcion);
		}

		//Para los eventos de amalytics
		if(!PlayerPrefs.HasKey("LEVEL")){
			// LEVEL and the nine analyticsOpcion_N counters start at 0 and are not reset here
			// after the first run.
			PlayerPrefs.SetInt("LEVEL",0);
		}		
		if(!PlayerPrefs.HasKey("analyticsOpcion_1")){
			PlayerPrefs.SetInt("analyticsOpcion_1",0);
		}		
		if(!PlayerPrefs.HasKey("analyticsOpcion_2")){
			PlayerPrefs.SetInt("analyticsOpcion_2",0);
		}		
		if(!PlayerPrefs.HasKey("analyticsOpcion_3")){
			PlayerPrefs.SetInt("analyticsOpcion_3",0);
		}		
		if(!PlayerPrefs.HasKey("analyticsOpcion_4")){
			PlayerPrefs.SetInt("analyticsOpcion_4",0);
		}		
		if(!PlayerPrefs.HasKey("analyticsOpcion_5")){
			PlayerPrefs.SetInt("analyticsOpcion_5",0);
		}		
		if(!PlayerPrefs.HasKey("analyticsOpcion_6")){
			PlayerPrefs.SetInt("analyticsOpcion_6",0);
		}		
		if(!PlayerPrefs.HasKey("analyticsOpcion_7")){
			PlayerPrefs.SetInt("analyticsOpcion_7",0);
		}		
		if(!PlayerPrefs.HasKey("analyticsOpcion_8")){
			PlayerPrefs.SetInt("analyticsOpcion_8",0);
		}		
		if(!PlayerPrefs.HasKey("analyticsOpcion_9")){
			PlayerPrefs.SetInt("analyticsOpcion_9",0);
		}
		//Para la política de privacidad
		if(!PlayerPrefs.HasKey("politicaPrivacidad")){
			PlayerPrefs.SetString("politicaPrivacidad",urlPoliticaPrivacidad);
		}
		//Inicializo todas las opciones para desbloquear 
		if(!PlayerPrefs.HasKey("opcionDesbloqueada_1")){
			PlayerPrefs.SetString("opcionDesbloqueada_1",opcionDesbloqueada_1);
		}
		if(!PlayerPrefs.HasKey("opcionDesbloqueada_2")){
			PlayerPrefs.SetString("opcionDesbloqueada_2",opcionDesbloqueada_2);
		}
		if(!PlayerPrefs.HasKey("opcionDesbloqueada_3")){
			PlayerPrefs.SetString("opcionDesbloqueada_3",opcionDesbloqueada_3);
		}
		if(!PlayerPrefs.HasKey("opcionDesbloqueada_4")){
			PlayerPrefs.SetString("opcionDesbloqueada_4",opcionDesbloqueada_4);
		}
		if(!PlayerPrefs.HasKey("opcionDesbloqueada_5")){
			PlayerPrefs.SetString("opcionDesbloqueada_5",opcionDesbloqueada_5);
		}
		if(!PlayerPrefs.HasKey("opcionDesbloqueada_6")){
			PlayerPrefs.SetString("opcionDesbloqueada_6",opcionDesbloqueada_6);
		}
		if(!PlayerPrefs.HasKey("opcionDesbloqueada_7")){
			PlayerPrefs.SetString("opcionDesbloqueada_7",opcionDesbloqueada_7);
		}
		if(!PlayerPrefs.HasKey("opcionDesbloqueada_8")){
			PlayerPrefs.SetString("opcionDesbloqueada_8",opcionDesbloqueada_8);
		}
		if(!PlayerPrefs.HasKey("opcionDesbloqueada_9")){
			PlayerPrefs.SetString("opcionDesbloqueada_9",opcionDesbloqueada_9);
		}
		//Inicializo enlaces para los mini iconos
		if(!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_1")){
			// Copies each slot's inspector URL on first run; DescargarSpritesInternet later reads
			// these same keys by appending 1 to 9 to file_UrlMiniIconoImagen_.
			PlayerPrefs.SetString("file_UrlMiniIconoImagen_1",file_UrlMiniIconoImagen_1);
		}
		if(!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_2")){
			PlayerPrefs.SetString("file_UrlMiniIconoImagen_2",file_UrlMiniIconoImagen_2);
		}
		if(!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_3")){
			PlayerPrefs.SetString("file_UrlMiniIconoImagen_3",file_UrlMiniIconoImagen_3);
		}
		if(!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_4")){
			PlayerPrefs.SetString("file_UrlMiniIconoImagen_4",file_UrlMiniIconoImagen_4);
		}
		if(!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_5")){
			PlayerPrefs.SetString("file_UrlMiniIconoImagen_5",file_UrlMiniIconoImagen_5);
		}
		if(!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_6")){
			PlayerPrefs.SetString("file_UrlMiniIconoImagen_6",file_UrlMiniIconoImagen_6);
		}
		if(!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_7")){
			PlayerPrefs.SetString("file_UrlMiniIconoImagen_7",file_UrlMiniIconoImagen_7);
		}
		if(!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_8")){
			PlayerPrefs.SetString("file_UrlMiniIconoImagen_8",file_UrlMiniIconoImagen_8);
		}
		if(!PlayerPrefs.HasKey("file_UrlMiniIconoImagen_9")){
			PlayerPrefs.SetString("file_UrlMiniIconoImagen_9",file_UrlMiniIconoImagen_9);
		}
		//Inicializa Nombres de apps de los Mini Iconos
		if(!PlayerPrefs.HasKey("file_PNMiniIconoApp_1")){
			PlayerPrefs.SetString("file_PNMiniIconoApp_1",file_PNMiniIconoApp_1);
		}
		if(!PlayerPrefs.HasKey("file_PNMiniIconoApp_2")){
			PlayerPrefs.SetString("file_PNMiniIconoApp_2",file_PNMiniIconoApp_2);
		}
		if(!PlayerPrefs.HasKey("file_PNMiniIconoApp_3")){
			PlayerPrefs.SetString("file_PNMiniIconoApp_3",file_PNMiniIconoApp_3);
		}
		if(!PlayerPrefs.HasKey("file_PNMiniIconoApp_4")){
			PlayerPrefs.SetString("file_PNMiniIconoApp_4",file_PNMiniIconoApp_4);
		}
		if(!PlayerPrefs.HasKey("file_PNMiniIconoApp_5")){
			PlayerPrefs.SetString("file_PNMiniIconoApp_5",file_PNMiniIconoApp_5);
		}
		if(!PlayerPrefs.HasKey("file_PNMiniIconoApp_6")){
			PlayerPrefs.SetString("file_PNMiniIconoApp_6",file_PNMiniIconoApp_6);
		}
		if(!PlayerPrefs.HasKey("file_PNMiniIconoApp_7")){
			PlayerPrefs.SetString("file_PNMiniIconoApp_7",file_PNMiniIconoApp_7);
		}
		if(!PlayerPrefs.HasKey("file_PNMiniIconoApp_8")){
			PlayerPrefs.SetString("file_PNMiniIconoApp_8",file_PNMiniIconoApp_8);
		}
		if(!PlayerPrefs.HasKey("file_PNMiniIconoApp_9")){
			PlayerPrefs.SetString("file_PNMiniIconoApp_9",file_PNMiniIconoApp_9);
		}
		//Inicializo iconos por si no se puede descargar desde internet
		if(!PlayerPrefs.HasKey("PNMiniIconoMonedas_1")){
			// Nine more "null" markers, seeded here with no inspector field behind them.
			PlayerPrefs.SetString("PNMiniIconoMonedas_1","null");
		}
		if(!PlayerPrefs.HasKey("PNMiniIconoMonedas_2")){
			PlayerPrefs.SetString("PNMiniIconoMonedas_2","null");
		}
		if(!PlayerPrefs.HasKey("PNMiniIconoMonedas_3")){
			PlayerPrefs.SetString("PNMiniIconoMonedas_3","null");
		}
		if(!PlayerPrefs.HasKey("PNMiniIconoMonedas_4")){
			PlayerPrefs.SetString("PNMiniIconoMonedas_4","null");
		}
		if(!PlayerPrefs.HasKey("PNMiniIconoMonedas_5")){
			PlayerPrefs.SetString("PNMiniIconoMonedas_5","null");
		}
		if(!PlayerPrefs.HasKey("PNMiniIconoMonedas_6")){
			PlayerPrefs.SetString("PNMiniIconoMonedas_6","null");
		}
		if(!PlayerPrefs.HasKey("PNMiniIconoMonedas_7")){
			PlayerPrefs.SetString("PNMiniIconoMonedas_7","null");
		}
		if(!PlayerPrefs.HasKey("PNMiniIconoMonedas_8")){
			PlayerPrefs.SetString("PNMiniIconoMonedas_8","null");
		}
		if(!PlayerPrefs.HasKey("PNMiniIconoMonedas_9")){
			PlayerPrefs.SetString("PNMiniIconoMonedas_9","null");
		}
		//Inicializa el número de monedas para desbloquear la funcionalidad :(file_MonedasRequeridasOpcion_1
		if(!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_1")){
			PlayerPrefs.SetString("file_MonedasRequeridasOpcion_1",file_MonedasRequeridasOpcion_1);
		}		
		if(!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_2")){
			PlayerPrefs.SetString("file_MonedasRequeridasOpcion_2",file_MonedasRequeridasOpcion_2);
		}
		if(!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_3")){
			PlayerPrefs.SetString("file_MonedasRequeridasOpcion_3",file_MonedasRequeridasOpcion_3);
		}
		if(!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_4")){
			PlayerPrefs.SetString("file_MonedasRequeridasOpcion_4",file_MonedasRequeridasOpcion_4);
		}
		if(!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_5")){
			PlayerPrefs.SetString("file_MonedasRequeridasOpcion_5",file_MonedasRequeridasOpcion_5);
		}
		if(!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_6")){
			PlayerPrefs.SetString("file_MonedasRequeridasOpcion_6",file_MonedasRequeridasOpcion_6);
		}
		if(!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_7")){
			PlayerPrefs.SetString("file_MonedasRequeridasOpcion_7",file_MonedasRequeridasOpcion_7);
		}
		if(!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_8")){
			PlayerPrefs.SetString("file_MonedasRequeridasOpcion_8",file_MonedasRequeridasOpcion_8);
		}
		if(!PlayerPrefs.HasKey("file_MonedasRequeridasOpcion_9")){
			PlayerPrefs.SetString("file_MonedasRequeridasOpcion_9",file_MonedasRequeridasOpcion_9);
		}
		//Inicializa el Nivel en caso de querer pedesbloquear por niveles una funcionalidad
		if(!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_1")){
			PlayerPrefs.SetString("file_NivelRequeridoOpcion_1",file_NivelRequeridoOpcion_1);
		}
		if(!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_2")){
			PlayerPrefs.SetString("file_NivelRequeridoOpcion_2",file_NivelRequeridoOpcion_2);
		}
		if(!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_3")){
			PlayerPrefs.SetString("file_NivelRequeridoOpcion_3",file_NivelRequeridoOpcion_3);
		}
		if(!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_4")){
			PlayerPrefs.SetString("file_NivelRequeridoOpcion_4",file_NivelRequeridoOpcion_4);
		}
		if(!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_5")){
			PlayerPrefs.SetString("file_NivelRequeridoOpcion_5",file_NivelRequeridoOpcion_5);
		}
		if(!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_6")){
			PlayerPrefs.SetString("file_NivelRequeridoOpcion_6",file_NivelRequeridoOpcion_6);
		}
		if(!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_7")){
			PlayerPrefs.SetString("file_NivelRequeridoOpcion_7",file_NivelRequeridoOpcion_7);
		}
		if(!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_8")){
			PlayerPrefs.SetString("file_NivelRequeridoOpcion_8",file_NivelRequeridoOpcion_8);
		}
		if(!PlayerPrefs.HasKey("file_NivelRequeridoOpcion_9")){
			PlayerPrefs.SetString("file_NivelRequeridoOpcion_9",file_NivelRequeridoOpcion_9);
		}
		//Inicializa la aplicación que debe descargar el jugador para poder desbloquear
		if(!PlayerPrefs.HasKey("file_AppRequeridaOpcion_1")){
			PlayerPrefs.SetString("file_AppRequeridaOpcion_1",file_AppRequeridaOpcion_1);
		}
		if(!PlayerPrefs.HasKey("file_AppRequeridaOpcion_2")){
			PlayerPrefs.SetString("file_AppRequeridaOpcion_2",file_AppRequeridaOpcion_2);
		}
		if(!PlayerPrefs.HasKey("file_AppRequeridaOpcion_3")){
			PlayerPrefs.SetString("file_AppRequeridaOpcion_3",file_AppRequeridaOpcion_3);
		}
		if(!PlayerPrefs.HasKey("file_AppRequeridaOpcion_4")){
			PlayerPrefs.SetString("file_AppRequeridaOpcion_4",file_AppRequeridaOpcion_4);
		}
		if(!PlayerPrefs.HasKey("file_AppRequeridaOpcion_5")){
			PlayerPrefs.SetString("file_AppRequeridaOpcion_5",file_AppRequeridaOpcion_5);
		}	
		if(!PlayerPrefs.HasKey("file_AppRequeridaOpcion_6")){
			PlayerPrefs.SetString("file_AppRequeridaOpcion_6",file_AppRequeridaOpcion_6);
		}
		if(!PlayerPrefs.HasKey("file_AppRequeridaOpcion_7")){
			PlayerPrefs.SetString("file_AppRequeridaOpcion_7",file_AppRequeridaOpcion_7);
		}
		if(!PlayerPrefs.HasKey("file_AppRequeridaOpcion_8")){
			PlayerPrefs.SetString("file_AppRequeridaOpcion_8",file_AppRequeridaOpcion_8);
		}
		if(!PlayerPrefs.HasKey("file_AppRequeridaOpcion_9")){
			PlayerPrefs.SetString("file_AppRequeridaOpcion_9",file_AppRequeridaOpcion_9);
		}
		//Inicializa el número de días para desbloquear la funcionalidad
		if(!PlayerPrefs.HasKey("file_NumeroDiasOpcion_1")){
			PlayerPrefs.SetString("file_NumeroDiasOpcion_1",file_NumeroDiasOpcion_1);
		}
		if(!PlayerPrefs.HasKey("file_NumeroDiasOpcion_2")){
			PlayerPrefs.SetString("file_NumeroDiasOpcion_2",file_NumeroDiasOpcion_2);
		}
		if(!PlayerPrefs.HasKey("file_NumeroDiasOpcion_3")){
			PlayerPrefs.SetString("file_NumeroDiasOpcion_3",file_NumeroDiasOpcion_3);
		}
		if(!PlayerPrefs.HasKey("file_NumeroDiasOpcion_4")){
			PlayerPrefs.SetString("file_NumeroDiasOpcion_4",file_NumeroDiasOpcion_4);
		}
		if(!PlayerPrefs.HasKey("file_NumeroDiasOpcion_5")){
			PlayerPrefs.SetString("file_NumeroDiasOpcion_5",file_NumeroDiasOpcion_5);
		}			
		if(!PlayerPrefs.HasKey("file_NumeroDiasOpcion_6")){
			PlayerPrefs.SetString("file_NumeroDiasOpcion_6",file_NumeroDiasOpcion_6);
		}			
		if(!PlayerPrefs.HasKey("file_NumeroDiasOpcion_7")){
			PlayerPrefs.SetString("file_NumeroDiasOpcion_7",file_NumeroDiasOpcion_7);
		}	
		if(!PlayerPrefs.HasKey("file_NumeroDiasOpcion_8")){
			PlayerPrefs.SetString("file_NumeroDiasOpcion_8",file_NumeroDiasOpcion_8);
		}	
		if(!PlayerPrefs.HasKey("file_NumeroDiasOpcion_9")){
			PlayerPrefs.SetString("file_NumeroDiasOpcion_9",file_NumeroDiasOpcion_9);
		}
		//Inicializo los valores de los días que faltan por estar desbloqueada la opción,,, importar valor de los numeroDias
		if(!PlayerPrefs.HasKey("diasQueFaltanOpcion_1")){
			// This reads back the value stored just above, so the file_NumeroDiasOpcion block must
			// stay before this one. The stored text must be a whole number, or int.Parse throws
			// and Awake stops here.
			PlayerPrefs.SetInt("diasQueFaltanOpcion_1",int.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_1")));
		}
		// As with option 1, the counter is seeded only when absent, so a later change to
		// file_NumeroDiasOpcion_N is not copied here.
		if(!PlayerPrefs.HasKey("diasQueFaltanOpcion_2")){
			PlayerPrefs.SetInt("diasQueFaltanOpcion_2",int.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_2")));
		}
		if(!PlayerPrefs.HasKey("diasQueFaltanOpcion_3")){
			PlayerPrefs.SetInt("diasQueFaltanOpcion_3",int.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_3")));
		}
		if(!PlayerPrefs.HasKey("diasQueFaltanOpcion_4")){
			PlayerPrefs.SetInt("diasQueFaltanOpcion_4",int.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_4")));
		}
		if(!PlayerPrefs.HasKey("diasQueFaltanOpcion_5")){
			PlayerPrefs.SetInt("diasQueFaltanOpcion_5",int.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_5")));
		}			
		if(!PlayerPrefs.HasKey("diasQueFaltanOpcion_6")){
			PlayerPrefs.SetInt("diasQueFaltanOpcion_6",int.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_6")));
		}			
		if(!PlayerPrefs.HasKey("diasQueFaltanOpcion_7")){
			PlayerPrefs.SetInt("diasQueFaltanOpcion_7",int.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_7")));
		}	
		if(!PlayerPrefs.HasKey("diasQueFaltanOpcion_8")){
			PlayerPrefs.SetInt("diasQueFaltanOpcion_8",int.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_8")));
		}	
		if(!PlayerPrefs.HasKey("diasQueFaltanOpcion_9")){
			PlayerPrefs.SetInt("diasQueFaltanOpcion_9",int.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_9")));
		}
		// Inicializo el tipo de requerimiento para cada mini icono TipoRequeridoOpcion
		if(!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_1")){
			// Each option's requirement type defaults to "1"; like the other option keys, it is
			// written only when absent.
			PlayerPrefs.SetString("file_TipoRequerimientoOpcion_1",file_TipoRequerimientoOpcion_1);
		}
		if(!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_2")){
			PlayerPrefs.SetString("file_TipoRequerimientoOpcion_2",file_TipoRequerimientoOpcion_2);
		}
		if(!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_3")){
			PlayerPrefs.SetString("file_TipoRequerimientoOpcion_3",file_TipoRequerimientoOpcion_3);
		}
		if(!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_4")){
			PlayerPrefs.SetString("file_TipoRequerimientoOpcion_4",file_TipoRequerimientoOpcion_4);
		}
		if(!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_5")){
			PlayerPrefs.SetString("file_TipoRequerimientoOpcion_5",file_TipoRequerimientoOpcion_5);
		}
		if(!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_6")){
			PlayerPrefs.SetString("file_TipoRequerimientoOpcion_6",file_TipoRequerimientoOpcion_6);
		}
		if(!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_7")){
			PlayerPrefs.SetString("file_TipoRequerimientoOpcion_7",file_TipoRequerimientoOpcion_7);
		}
		if(!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_8")){
			PlayerPrefs.SetString("file_TipoRequerimientoOpcion_8",file_TipoRequerimientoOpcion_8);
		}
		if(!PlayerPrefs.HasKey("file_TipoRequerimientoOpcion_9")){
			PlayerPrefs.SetString("file_TipoRequerimientoOpcion_9",file_TipoRequerimientoOpcion_9);
		}

		//Utm Código para los código utm de las descargas que vienen de la página del diseñador
		PlayerPrefs.SetString("utmCodigo","&referrer=utm_source%3D"+tituloAplicacion+"%26utm_medium%3DMiniIconos"); //También anuncios
		// Both strings embed tituloAplicacion unescaped between percent-encoded separators (%3D is
		// '=' and %26 is '&'). With the default title, utmCodigo becomes
		// &referrer=utm_source%3DTitulo_Sin_Espacios%26utm_medium%3DMiniIconos, so the title must
		// already be URL-safe.
		PlayerPrefs.SetString("utmCodigoObligatorias","&referrer=utm_source%3D"+tituloAplicacion+"%26utm_medium%3DMiniIconosObligados");

		//Inicializar las direcciones de la aplicación
		PlayerPrefs.SetString("urlAplicacion",urlAplicacion);
		PlayerPrefs.SetString("urlFacebook",urlFacebook);
		PlayerPrefs.SetString("urlDesarrollador",urlDesarrollador);

		//Inicializo el número de sesiones del juego
		if(!PlayerPrefs.HasKey("SI_numeroSesion")){
			PlayerPrefs.SetInt("SI_numeroSesion",0);
		}
		// Adds one per Awake: the first run seeds 0 and immediately stores 1, and the third launch
		// stores 3.
		PlayerPrefs.SetInt("SI_numeroSesion",PlayerPrefs.GetInt("SI_numeroSesion")+1);

		//Inicialización Google Analytics
		PlayerPrefs.SetInt("nivelActualAA",0);	//Numero Nivel Analytics
		// These three analytics counters restart at 0 every session.
		PlayerPrefs.SetInt("controlPantallaGA",0);	//Nombre pantalla, finales y extras.
		PlayerPrefs.SetInt("partidaSesionAA",0);

	}

	/// <summary>
	/// Callback for each remote read, where estado 0 means success and texto is the file content.
	/// Trace: file 2 fails first, so ficheroCargado records its estado; file 1 then succeeds, its
	/// text is parsed and scene 1 loads. If file 1 had also failed, the ficheroCargado != -1 check
	/// would load scene 1 on the stored PlayerPrefs. If the first reply succeeds, the second
	/// returns at once.
	/// </summary>
	public void lecturaTerminada(int estado, string texto, int indiceFichero) {
		lock (lock_) {//evita que se ejecute varias veces
			// Once a file has been applied, later replies stop here and do not parse, download or
			// load again.
			if (ficheroCargado == 0)
				return;

			if (estado == 0) {
				// Primer fichero cargado correctamente
				ficheroCargado = 0;
				// AnalizarConfigurador runs before the icon coroutine and the scene load, so both
				// read PlayerPrefs only after it has returned.
				CGUtilidadesGeneral.AnalizarConfigurador (texto);
				CGUtilidadesGeneral.GAException();	//DETECCION DE CRASHEO CODIGO (Google Analytics)

				//Inicializo iconos miniaturas en Internet
				StartCoroutine(DescargarSpritesInternet());

				SceneManager.LoadScene(1);//LA CARGO DESPUES DE LEER EL FICHERO DE TEXTO PORQUE SI NO, NO CARGA LO REFERENTE A LOS PLAYERPREFS
			}
			else {
				// A failure while ficheroCargado is still -1 is the first reply, so it only
				// records its estado and waits for the other file. A failure after an earlier
				// failure means neither file arrived, and the game continues on the stored values.
				if (ficheroCargado != -1) {
					//Inicializo iconos miniaturas en Internet
					StartCoroutine(DescargarSpritesInternet());

					//Cargo el siguiente escena, en este caso es la número 1, la opción por defecto
					SceneManager.LoadScene(1);
				}
				CGUtilidadesGeneral.GAException();	//DETECCION DE CRASHEO CODIGO (Google Analytics)
				// Recording the estado moves ficheroCargado away from -1, which is what lets the
				// next failure reach the loading branch above.
				ficheroCargado = estado;
			}
			// Runs for every reply that the early return did not cut off.
			print ("Cantidad de anuncios"+PlayerPrefs.GetInt("mp_cantidadAnuncios"));
			Debug.Log ("lecturaTerminada: "+estado);
		}

	}

	/// <summary>
	/// Fetches the nine mini icons strictly one after another: each WWW is polled once per frame
	/// until it is done, and only then does the next slot start. A slot whose download fails keeps
	/// whatever wwwSprite and imagenCargada held, initially null and false, and the loop moves on.
	/// Because this object is not destroyed on load, the coroutine keeps running after scene 1
	/// opens.
	/// </summary>
	IEnumerator DescargarSpritesInternet ()
	{
		print ("ruta imagen 1"+PlayerPrefs.GetString("file_UrlMiniIconoImagen_1"));
		for (int i = 0; i<9; i++) {
			// URLs are read from PlayerPrefs at this point, so they reflect whatever the keys hold
			// after AnalizarConfigurador ran, and slots still marked "null" are skipped.
			if (PlayerPrefs.GetString ("file_UrlMiniIconoImagen_" + (i + 1).ToString ()) != "null") { //SI EXISTE EN EL CONFIGURADOR LA RUTA
				try {
					// If the constructor throws, the exception is logged and continue skips the
					// slot, so one bad URL does not stop the remaining downloads.
					wwwImagen [i] = new WWW (PlayerPrefs.GetString ("file_UrlMiniIconoImagen_" + (i + 1).ToString ()));//Leo la url del icono que viene del configurador
				} catch (System.Exception e) {
					Debug.LogWarning ("ERROR RECOGIENDO IMAGEN " + (i + 1).ToString () + " " + e);
					continue;
				}
				// yield return null resumes on the next frame, so the wait does not block the
				// game; the log line runs once per frame while the download is pending.
				while (!wwwImagen [i].isDone) {
					Debug.Log ("Intentando Descargar Imagen " + (i + 1).ToString ());
					yield return null;
				}
				// An error is only logged; the slot then fails the check below, and no sprite is
				// made.
				if (wwwImagen [i].error != null) {//EN CASO DE ERROR NO PASA NADA
					Debug.LogWarning ("ERROR AL CARGAR IMAGEN " + (i + 1).ToString () + wwwImagen [i].error);
				}
				if (wwwImagen [i].isDone && wwwImagen [i].error == null) {
					// The sprite covers the whole downloaded texture, with its pivot at the
					// centre. For a 128 by 64 image, the rect is (0, 0, 128, 64) and the pivot is
					// (0.5, 0.5).
					wwwSprite [i] = Sprite.Create (wwwImagen [i].texture, new Rect (0.0f, 0.0f, wwwImagen [i].texture.width, wwwImagen [i].texture.height), new Vector2 (0.5f, 0.5f));
					imagenCargada [i] = true;

				}
			}
		}
		// Logged once all nine slots have been visited, including skipped and failed ones.
		Debug.LogWarning ("COMPROBACION DE ICONOS TERMINADA");
	}


}
