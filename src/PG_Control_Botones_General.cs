/*
 * Turns one component into a configurable button, where the inspector-chosen tipoBoton picks one
 * action: closing or showing a message, loading a scene, moving the camera, opening a stored URL,
 * quitting, or sharing through an Android Java class. Clicks arrive in two ways. Collider mouse
 * events go through OnMouseDown, which shrinks the button and plays a sound, then OnMouseUp, which
 * restores the scale and acts. UI events are wired to ClickBotonUI instead. Both routes end in
 * AccionBoton, which does nothing while the message manager's bloqueoBotones flag is set unless
 * forzarAunConBloqueoDeBotones is true. The remaining inspector fields are forwarded unchanged to
 * the message manager, so each group only matters for the button types that read it.
 */
using UnityEngine;

public class PG_Control_Botones_General : PG_Clase_Comunicadora
{
    /// <summary>
    /// Selects exactly one branch of the if/else chain in AccionBoton; every value of tipoDeBoton
    /// has a branch there.
    /// </summary>
    public tipoDeBoton tipoBoton;
    public enum tipoDeBoton
    {
        botonCerrarMensajeNormal,
        botonAbrirEscena,
        botonMoverCamara,
        botonValorar,
        botonMostrarPolitica,
        botonSalirDeLaAplicacion,
        botonCargarOpcionElegida,
        botonMensajeEncuesta,
        botonMensajeTiendaMonedas,
        botonMensajeValorar,
        botonMensajeCompartir,
        botonMensajeConsejos,
        botonMensajeAdvertencias,
        botonMensajeMasJuegos,
        botonMensajePolitica,
        botonMensajeConfiguracion,
        botonMensajeSalir,
        botonMensajeDescargarApps,
        botonCompartir,
    };

    public bool reproducirSonidoBoton = true;
    public bool animarBoton = true;

    [Space(10)]
    public bool cerrarEsteMensajeConScape = true;
    public bool cerrarMensajeActual = false;
    public bool alCerrarAbrirMensajeAnterior = false;

    [Space(10)]
    public tipoAnimacionMensaje tipoAnimacion = tipoAnimacionMensaje.animacionPorDefecto;
    public enum tipoAnimacionMensaje
    {
        animacionPorDefecto,
        animacionAgrandar,
        animacionALoAlto,
        animacionALoAncho,
        SinAnimacion,
        AnimacionAparecerPorElLado
    };

    public bool reproducirSonidoMensajes = true;

    [Space(10)]
    public bool escenaPorNombre = false;
    public bool escenaPorNumero = false;
    public string nombreEscenaAbrir = string.Empty;
    public int numeroEscenaAbrir = 0;
    public bool recargarEscenaActual = false;
    public bool quitarMusicaDeFondo = true;
    public bool mostrarPublicidad = false;

    [Space(10)]
    public bool moverCamaraAZona = false;
    public bool moverCamaraLibremente = false;
    public int zonaDestinoCamara = 0;
    public float destinoCamaraX = 0.0f;
    public float destinoCamaraY = 0.0f;
    public int tipoAnimacionCamara = 0;

    [Space(10)]
    public bool forzarAunConBloqueoDeBotones = false;
    /// <summary>
    /// Both scales are captured once in Start, so a later change to the object's scale is undone by
    /// the next press or release.
    /// </summary>
    Vector3 reestablecerBoton;
    Vector3 reducirBoton;



    void Start()
    {
        // Only x and y are divided by 1.2 and z is kept. For example, a scale of (1.2, 0.6, 1)
        // gives a pressed scale of (1, 0.5, 1).
        reducirBoton = new Vector3(transform.localScale.x/1.2f, transform.localScale.y/1.2f, transform.localScale.z);
        reestablecerBoton = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    /// <summary>
    /// Static so that the static CallShare can reach it. It stays null until MetodoCompartir
    /// assigns it, so CallShare depends on that assignment happening first.
    /// </summary>
    private static AndroidJavaClass sharePluginClass;

    public void MetodoCompartir()
    {
        string textoCompartir;
        string tituloCompartir;
        int numeroPrecompartido;

        numeroPrecompartido = 56;

        tituloCompartir = PlayerPrefs.GetString("tituloJuego");

        // The suffix begins with "&", so it is appended to whatever urlAplicacion holds as further
        // query parameters.
        string urlWeb = PlayerPrefs.GetString("urlAplicacion") + "&referrer=utm_source%3DCompartir%26utm_medium%3DShare";

        // The translation table is indexed with numeroPrecompartido - 1, so entry 55 is read; that
        // text is followed by a space and urlWeb.
        textoCompartir = PG_Manager_Traducciones.lineasTextoMotorMultilenguaje[numeroPrecompartido - 1] + " " + urlWeb;

        // A new Java class handle is created on every share and replaces the static one just
        // before CallShare uses it.
        sharePluginClass = new AndroidJavaClass("com.ari.tool.UnityAndroidTool");
        CallShare(tituloCompartir, string.Empty, textoCompartir);
        
        // PlayerPrefs.GetInt returns 0 for a key never set, so coins are granted on the first
        // share only; after that haCompartido is 1. The grant follows the CallShare call and does
        // not depend on any result from it.
        if(PlayerPrefs.GetInt("haCompartido") == 0)
        {
            PlayerPrefs.SetInt("haCompartido", 1);
            pg_ContadorDeMonedas.darMonedas("monedasPorCompartir", true, 1);
        }
       
    }

    /// <summary>
    /// Calls the static Java method "share" with headline, subject and text in that order;
    /// MetodoCompartir passes an empty subject.
    /// </summary>
    public static void CallShare(string headline, string subject, string text)
    {
        sharePluginClass.CallStatic("share", headline, subject, text);
    }

    void AnimarBotonDown()
    {
        transform.localScale = reducirBoton;
        
        if (reproducirSonidoBoton)
        {
            pg_Control_Audio_Efectos.PlayEfectoSonido(0, 0f, 0f);
        }

    }


    void AnimarBotonUp()
    {
        transform.localScale = reestablecerBoton;
    }


    /// <summary>
    /// Collider press: while buttons are locked it returns before shrinking or playing the sound.
    /// </summary>
    void OnMouseDown()
    {
        if(pg_Manager_Mensajes.bloqueoBotones)
        {
            return;
        }

        AnimarBotonDown();
    }

    /// <summary>
    /// Always restores the scale, even when the press was skipped, which just sets the original
    /// scale again. It then leaves the lock check to AccionBoton.
    /// </summary>
    void OnMouseUp()
    {
        AnimarBotonUp();

        AccionBoton();
    }
    
    /// <summary>
    /// Entry point for UI click events. This path has no scale animation, and the sound plays
    /// before AccionBoton checks the lock, so it is heard even when the action is then refused.
    /// </summary>
    public void ClickBotonUI()
    {
        if (reproducirSonidoBoton)
        {
            pg_Control_Audio_Efectos.PlayEfectoSonido(0, 0f, 0f);
        }

        AccionBoton();
    }
    
    void AccionBoton()
    {
        if (pg_Manager_Mensajes.bloqueoBotones && forzarAunConBloqueoDeBotones == false)
        {
            return;
        }

        if(tipoBoton == tipoDeBoton.botonCerrarMensajeNormal)
        {
             // The same tipoAnimacion value is passed for both animation arguments, and the second
             // argument is always false here.
             pg_Manager_Mensajes.CerrarMensajeActual
             (
                 alCerrarAbrirMensajeAnterior, 
                 false, 
                 reproducirSonidoMensajes,
                 (int)tipoAnimacion,
                 (int)tipoAnimacion
                );
        }  
        else if(tipoBoton == tipoDeBoton.botonAbrirEscena)
        {
             pg_Manager_Mensajes.CargarEscena
             (
                 recargarEscenaActual,
                 escenaPorNombre,
                 escenaPorNumero,
                 nombreEscenaAbrir,
                 numeroEscenaAbrir,
                 mostrarPublicidad,
                 quitarMusicaDeFondo,
                 cerrarMensajeActual
             );
        }
        else if(tipoBoton == tipoDeBoton.botonMoverCamara)
        {
             pg_Manager_Mensajes.MoverCamaraPrincipal
             (
                 moverCamaraAZona,
                 moverCamaraLibremente,
                 zonaDestinoCamara,
                 destinoCamaraX,
                 destinoCamaraY,
                 tipoAnimacionCamara
             );
        }
        else if(tipoBoton == tipoDeBoton.botonCargarOpcionElegida)
        {
             pg_Manager_Mensajes.CargarEscena
             (
                 false,
                 false,
                 true,
                 string.Empty,
                 PlayerPrefs.GetInt("opcionElegida") + 2,
                 mostrarPublicidad,
                 quitarMusicaDeFondo,
                 cerrarMensajeActual
             );
        }

        //MENSAJES
       else if (tipoBoton == tipoDeBoton.botonMensajeAdvertencias)
        {
             // Every message branch below passes the same arguments in the same order; only the
             // first argument, the message to show, differs.
             pg_Manager_Mensajes.MostrarMensaje
             (
                 pg_Manager_Mensajes.MensajeAdvertencias,
                 reproducirSonidoMensajes,
                 (int)tipoAnimacion,
                 cerrarMensajeActual,
                 alCerrarAbrirMensajeAnterior,
                 cerrarEsteMensajeConScape,
                 forzarAunConBloqueoDeBotones
             );
        }
        else if (tipoBoton == tipoDeBoton.botonMensajeCompartir)
        {
            pg_Manager_Mensajes.MostrarMensaje
             (
                 pg_Manager_Mensajes.MensajeCompartir,
                 reproducirSonidoMensajes,
                 (int)tipoAnimacion,
                 cerrarMensajeActual,
                 alCerrarAbrirMensajeAnterior,
                 cerrarEsteMensajeConScape,
                 forzarAunConBloqueoDeBotones
             );
        }
        else if(tipoBoton == tipoDeBoton.botonMensajeConfiguracion)
        {
            pg_Manager_Mensajes.MostrarMensaje
             (
                 pg_Manager_Mensajes.MensajeConfiguracion,
                 reproducirSonidoMensajes,
                 (int)tipoAnimacion,
                 cerrarMensajeActual,
                 alCerrarAbrirMensajeAnterior,
                 cerrarEsteMensajeConScape,
                 forzarAunConBloqueoDeBotones
             );
        }
        else if(tipoBoton == tipoDeBoton.botonMensajeConsejos)
        {
             pg_Manager_Mensajes.MostrarMensaje
             (
                 pg_Manager_Mensajes.MensajeConsejos,
                 reproducirSonidoMensajes,
                 (int)tipoAnimacion,
                 cerrarMensajeActual,
                 alCerrarAbrirMensajeAnterior,
                 cerrarEsteMensajeConScape,
                 forzarAunConBloqueoDeBotones
             );
        }
        else if (tipoBoton == tipoDeBoton.botonMensajeEncuesta)
        {
             pg_Manager_Mensajes.MostrarMensaje
             (
                 pg_Manager_Mensajes.MensajeEncuesta,
                 reproducirSonidoMensajes,
                 (int)tipoAnimacion,
                 cerrarMensajeActual,
                 alCerrarAbrirMensajeAnterior,
                 cerrarEsteMensajeConScape,
                 forzarAunConBloqueoDeBotones
             );
        }
        else if (tipoBoton == tipoDeBoton.botonMensajeMasJuegos)
        {
              pg_Manager_Mensajes.MostrarMensaje
             (
                 pg_Manager_Mensajes.MensajeMasJuegos,
                 reproducirSonidoMensajes,
                 (int)tipoAnimacion,
                 cerrarMensajeActual,
                 alCerrarAbrirMensajeAnterior,
                 cerrarEsteMensajeConScape,
                 forzarAunConBloqueoDeBotones
             );
        }
        else if (tipoBoton == tipoDeBoton.botonMensajePolitica)
        {
              pg_Manager_Mensajes.MostrarMensaje
             (
                 pg_Manager_Mensajes.MensajePolitica,
                 reproducirSonidoMensajes,
                 (int)tipoAnimacion,
                 cerrarMensajeActual,
                 alCerrarAbrirMensajeAnterior,
                 cerrarEsteMensajeConScape,
                 forzarAunConBloqueoDeBotones
             );
        }
        else if (tipoBoton == tipoDeBoton.botonMensajeSalir)
        {
              pg_Manager_Mensajes.MostrarMensaje
             (
                 pg_Manager_Mensajes.MensajeSalir,
                 reproducirSonidoMensajes,
                 (int)tipoAnimacion,
                 cerrarMensajeActual,
                 alCerrarAbrirMensajeAnterior,
                 cerrarEsteMensajeConScape,
                 forzarAunConBloqueoDeBotones
             );
        }

            else if (tipoBoton == tipoDeBoton.botonMensajeTiendaMonedas)
            {
                  pg_Manager_Mensajes.MostrarMensaje
                 (
                     pg_Manager_Mensajes.MensajeTiendaMonedas,
                     reproducirSonidoMensajes,
                     (int)tipoAnimacion,
                     cerrarMensajeActual,
                     alCerrarAbrirMensajeAnterior,
                     cerrarEsteMensajeConScape,
                     forzarAunConBloqueoDeBotones
                 );
            }

          else if (tipoBoton == tipoDeBoton.botonMensajeValorar)
            {
                  pg_Manager_Mensajes.MostrarMensaje
                 (
                     pg_Manager_Mensajes.MensajeValorar,
                     reproducirSonidoMensajes,
                     (int)tipoAnimacion,
                     cerrarMensajeActual,
                     alCerrarAbrirMensajeAnterior,
                     cerrarEsteMensajeConScape,
                     forzarAunConBloqueoDeBotones
                 );
            }

        else if (tipoBoton == tipoDeBoton.botonMensajeDescargarApps)
        {
            pg_Manager_Mensajes.MostrarMensaje
               (
                   pg_Manager_Mensajes.MensajeDescargarAppsRecompensadas,
                   reproducirSonidoMensajes,
                   (int)tipoAnimacion,
                   cerrarMensajeActual,
                   alCerrarAbrirMensajeAnterior,
                   cerrarEsteMensajeConScape,
                   forzarAunConBloqueoDeBotones
               );
        }

        //--------------
        //OTROS BOTONES
        //--------------

        else if(tipoBoton == tipoDeBoton.botonValorar)
        {
            ValorarAplicacion(); 
        }
        else if(tipoBoton == tipoDeBoton.botonMostrarPolitica)
        {
            MostrarPolitica();
        }
        else if(tipoBoton == tipoDeBoton.botonSalirDeLaAplicacion)
        {
            Application.Quit();
        }
		else if(tipoBoton == tipoDeBoton.botonCompartir)
        {
			MetodoCompartir();
        }
    }

    /// <summary>
    /// Passes the string straight to Application.OpenURL.
    /// </summary>
    void AbrirURL(string urlDestino)
    {
        Application.OpenURL(urlDestino);
    }

    void ValorarAplicacion()
    {
        if(cerrarMensajeActual)
        {
            // Closes the current message with fixed arguments (no reopening of the previous one,
            // sound on, animation 0) instead of this button's fields, then opens the stored
            // urlAplicacion.
            pg_Manager_Mensajes.CerrarMensajeActual(false, false, true, 0, 0);
        }

        AbrirURL(PlayerPrefs.GetString("urlAplicacion"));
    }

    void MostrarPolitica()
    {
        if (cerrarMensajeActual)
        {
            // Same fixed close as in ValorarAplicacion, then opens the URL stored under
            // politicaPrivacidad.
            pg_Manager_Mensajes.CerrarMensajeActual(false, false, true, 0, 0);
        }

        AbrirURL(PlayerPrefs.GetString("politicaPrivacidad"));
    }
}
