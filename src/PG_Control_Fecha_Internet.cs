/*
 * Gets the current date from the Date header of an HTTPS response sent by one randomly picked
 * host, then uses it to update session dates, show a daily gift and count down time-based unlocks
 * kept in PlayerPrefs. Start runs two coroutines. obtenerfecha sends the request, and
 * metodoRespuesta runs on a thread-pool thread, storing the header in fechaActualTexto or setting
 * reintentar on failure. comprobandoFecha polls fechaActualTexto once a second, restarts the whole
 * process once after a failure, gives up after ten polls, and otherwise calls
 * analizarFechaInternet on the main thread. fechaActualTexto, reintentar and reintentar2 are the
 * state shared between these steps.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Globalization;
using System.IO;
using System.Text;


public class PG_Control_Fecha_Internet : PG_Clase_Comunicadora {

    /// <summary>
    /// Stays null until metodoRespuesta stores the raw Date header; analizarFechaInternet then
    /// replaces it with the short date string.
    /// </summary>
    string fechaActualTexto;
    /// <summary>
    /// The servers asked for the date; one is picked at random each time.
    /// </summary>
    public String[] hosts = new String[] { "https://wikipedia.org/", "https://google.com/", "https://microsoft.com/", "https://www.amazon.com/", "https://www.apple.com/", "https://facebook.com/", "https://youtube.com/", "https://www.baidu.com/", "https://yahoo.com/", "https://twitter.com/", };
    public GameObject regalo;

    /// <summary>
    /// reintentar is set by metodoRespuesta when the request fails. reintentar2 starts true and is
    /// cleared on the first restart, so at most one restart happens.
    /// </summary>
    public bool reintentar;
    public bool reintentar2 = true;
    IEnumerator comprobandoFecha()
    {   //para prueba de chequeo de fechas
        int contador = 0;
        yield return null;
        while (fechaActualTexto == null)
        {
            if (reintentar == true && reintentar2)
            {
                // Clearing reintentar2 before Start runs again keeps the restarted coroutines from
                // restarting a second time.
                reintentar2 = false;
                StopAllCoroutines();
                Start();
                yield break;
            }

            print(fechaActualTexto + contador);
            contador++;
            yield return new WaitForSeconds(1.0f);
            // The loop gives up after ten one-second waits without a date, and no analysis is
            // done.
            if (contador == 10)
            {
                StopAllCoroutines();
                print("todas las corrutinas paradas");
                yield break;
            }
        }
        print("antes de analizar fecha.....");
        StopAllCoroutines();//para evitar que varias corrutinas estén corriendo en paralelo
        analizarFechaInternet();
        print("despues de analizar fecha....");
    }

    public bool ValidarCertificado(
        System.Object sender,
        X509Certificate certificate,
        X509Chain chain,
        System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        bool isOk = true;
        // A missing certificate or a host name that does not match is never accepted.
        if ((sslPolicyErrors & ~System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != System.Net.Security.SslPolicyErrors.None)
        {
            return false;
        }
        // If there are errors in the certificate chain, look at each error to determine the cause.
        if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
        {
            if (chain == null || certificate == null)
            {
                return false;
            }
            for (int i = 0; i < chain.ChainStatus.Length; i++)
            {
                // An entry whose only problem is RevocationStatusUnknown is tolerated. If every
                // chain status is that one, isOk stays true and the certificate is accepted.
                if (chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown)
                {
                    // Every other status triggers a rebuild with online revocation checks across
                    // the whole chain and a one-minute retrieval timeout; any failed rebuild
                    // rejects the certificate.
                    chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                    chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                    chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                    bool chainIsValid = chain.Build((X509Certificate2)certificate);
                    if (!chainIsValid)
                    {
                        isOk = false;
                    }
                }
            }
        }
        return isOk;
    }




     IEnumerator obtenerfecha()
     {
         yield return null;
             try
             {
                 // If hosts is empty, Next(0, 0) returns 0 and hosts[0] throws, which the catch
                 // below logs before ending the coroutine.
                 System.Random rand = new System.Random();
                 // rand.Next(0, hosts.Length) returns an index of one of the hosts in the setting.
                 int elegido = rand.Next(0, hosts.Length);
                 print("Servidor Probado:" + hosts[elegido]);
                 HttpWebRequest myRequest;
                 myRequest = (HttpWebRequest)WebRequest.Create(hosts[elegido]);
                 myRequest.Timeout = 5000;
                 print("Antes de time out");

                // This callback is a static on ServicePointManager, so it applies to every later
                // request in the process, not just this one.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidarCertificado);
                IAsyncResult resultado = myRequest.BeginGetResponse(new AsyncCallback(metodoRespuesta), myRequest);
                // Timeout does not apply to BeginGetResponse, so the request is aborted when it passes.
                System.Threading.ThreadPool.RegisterWaitForSingleObject(resultado.AsyncWaitHandle, (estado, vencido) => { if (vencido) myRequest.Abort(); }, null, myRequest.Timeout, true);
                 print("despues de time out");
             }
             catch (Exception e)
             {
                 print("errorrrrrrrrrrrrrrrrrrrrrrrrr " + e);
                 yield break;
             }
        
    }


    /// <summary>
    /// Runs when the response arrives or the request is aborted. EndGetResponse throws in the
    /// aborted and failed cases, which sets reintentar. A response without a Date header leaves
    /// fechaActualTexto null, so polling continues.
    /// </summary>
    void metodoRespuesta(IAsyncResult asynchronousResult)
    {
        try
        {
            print("Entrando en el metodo");
            HttpWebRequest peticion = (HttpWebRequest)asynchronousResult.AsyncState;
            HttpWebResponse resp = peticion.EndGetResponse(asynchronousResult) as HttpWebResponse;

            //para prueba de chequeo de fechas

            fechaActualTexto = (resp.Headers["date"]);
            print("metodooooooooooo" + resp.Headers["date"]);
            resp.Close();
        }
        catch (Exception e)
        {
            print("error en el metodo " + e);
            if (reintentar == false)
            {
                reintentar = true;
            }
        }


    }
    /// <summary>
    /// The header must match this exact format in GMT, and the parsed value is converted to UTC.
    /// </summary>
    void analizarFechaInternet()
    {
        //GENERADOR DE FECHA EN CUALQUIER FORMATO
                    DateTime dt =  System.DateTime.ParseExact(fechaActualTexto, "ddd, dd MMM yyyy HH:mm:ss 'GMT'",
                     CultureInfo.InvariantCulture.DateTimeFormat,
                     DateTimeStyles.AdjustToUniversal);
                      // ToShortDateString uses the current culture. Later Convert.ToDateTime calls
                      // read the string back with that same culture, and session dates are
                      // compared as text.
                      fechaActualTexto = dt.ToShortDateString();

        // The first-session date is written only while the stored value is the literal text
        // "null".
        if (PlayerPrefs.GetString("fechaPrimeraSesion") == "null")
        {
            PlayerPrefs.SetString("fechaPrimeraSesion", fechaActualTexto);
        }

        // The gift check runs only when the day string differs from the last stored one, so at
        // most once per calendar day.
        if (PlayerPrefs.GetString("fechaUltimaSesion") != fechaActualTexto)
        {
            PlayerPrefs.SetString("fechaUltimaSesion", fechaActualTexto);

            if (PlayerPrefs.GetString("activarRegaloDiario") == "1")
            {
                pg_Manager_Mensajes.MostrarRegalo();
            }
        }

        //chequeo para desbloquear opciones por transcurso de tiempo

        for (int i = 1; i < 10; i++)
        {
            // Covers options 1 to 9 that are still locked and whose requirement type is the string
            // "6".
            if (PlayerPrefs.GetString("opcionDesbloqueada_" + i) == "0" && PlayerPrefs.GetString("file_TipoRequerimientoOpcion_" + i) == "6")
            {
                DateTime fechaInicio = Convert.ToDateTime(PlayerPrefs.GetString("fechaPrimeraSesion"));

                DateTime fechaEnQueSeDesbloquea = fechaInicio.AddDays(double.Parse(PlayerPrefs.GetString("file_NumeroDiasOpcion_" + i)));

                DateTime fechaActualFunciona = Convert.ToDateTime(fechaActualTexto);

                // Days left equals first session plus N days minus today. With N = 7 and today 3
                // days after the first session, 4 is stored; at 0 or below the option unlocks.
                int numerodias = (fechaEnQueSeDesbloquea - fechaActualFunciona).Days;

                PlayerPrefs.SetInt("diasQueFaltanOpcion_" + i, numerodias);

                if (numerodias <= 0)
                {
                    PlayerPrefs.SetString("opcionDesbloqueada_" + i, "1");
                }
            }// fin if bloqueoopcion
        }//fin del for que recorre las opciones


        //chequeo para desbloquear candados de funcionalidades

        for (int i = 1; i < 10; i++)
        {
            for (int ncandado = 1; ncandado < 10; ncandado++)
            {
                // A key that was never set reads as 0, so it is treated as locked here and set to
                // 1 once enough days pass.
                if (PlayerPrefs.GetInt("file_Opcion_" + i + "_Candado_" + ncandado) == 0)
                {
                    DateTime fechaInicio = Convert.ToDateTime(PlayerPrefs.GetString("fechaPrimeraSesion"));
                    // The unlock date does not depend on i or ncandado, so every iteration writes
                    // the same count to diasQueFaltanFuncionalidades.
                    DateTime fechaEnQueSeDesbloquea = fechaInicio.AddDays(PlayerPrefs.GetInt("diasParaDesbloquearCandadosFuncionalidades"));
                    DateTime fechaActualFunciona = Convert.ToDateTime(fechaActualTexto);

                    int numerodias = (fechaEnQueSeDesbloquea - fechaActualFunciona).Days;

                    PlayerPrefs.SetInt("diasQueFaltanFuncionalidades", numerodias);

                    if (numerodias <= 0)
                    {
                        PlayerPrefs.SetInt("file_Opcion_" + i + "_Candado_" + ncandado, 1);
                    }
                }
            }//for ncandado
        }//for nopcion



    }// fin analizar fecha
	

	void Start () 
	{
        // obtenerfecha must be started so that comprobandoFecha has something to wait for.
        StartCoroutine(obtenerfecha());
        StartCoroutine(comprobandoFecha());
	}

	
}
