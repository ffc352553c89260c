// Helpers of the tests: each test starts the game afresh through the start, on the engine stand-in,
// with its servers pointed at this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Partida : IDisposable
{
	protected StringWriter salida = new StringWriter ();
	string prefs = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".json");

	protected Partida ()
	{
		Motor.Reiniciar ();
		Plugin<Sensor>.Instance = new Sensor ();
		AdinCube.Rewarded.listo = false;
		Console.SetOut (salida);
	}

	public void Dispose ()
	{
		Motor.Reiniciar ();
		File.Delete (prefs);
	}

	/// <summary>
	/// Starts the game; values set before the first frame stand as a stored PlayerPrefs file.
	/// </summary>
	protected void Iniciar (params string[] ajustes)
	{
		Programa.Iniciar (new[] { "prefs=" + prefs, "urlFichero1=", "urlFichero2=", "hostFecha=" }.Concat (ajustes).ToArray ());
	}

	/// <summary>
	/// Saves PlayerPrefs, as a quit does, and starts the game again.
	/// </summary>
	protected void VolverAIniciar (params string[] ajustes)
	{
		PlayerPrefs.Save ();
		Motor.Reiniciar ();
		Iniciar (ajustes);
	}

	protected void Arrancar ()
	{
		Iniciar ();
		Fotogramas (3);
	}

	protected void Fotogramas (int cuantos)
	{
		for (int i = 0; i < cuantos; i++) {
			Motor.Fotograma (0.05f);
		}
	}

	protected void EsperarQue (Func<bool> condicion)
	{
		for (int i = 0; i < 1000 && !condicion (); i++) {
			Motor.Fotograma (0.05f);
			Thread.Sleep (5);
		}
		Assert.True (condicion ());
	}

	protected int Veces (string texto)
	{
		return Regex.Matches (salida.ToString (), Regex.Escape (texto)).Count;
	}

	protected GameObject Objeto (string nombre)
	{
		return Programa.objetos [nombre];
	}

	protected T C<T> (string nombre)
	{
		return Objeto (nombre).GetComponent<T> ();
	}

	protected void Ejecutar (string orden)
	{
		Programa.Ejecutar (orden);
	}

	protected PG_Opciones_Visiones_Control AbrirOpcion (int opcion)
	{
		Arrancar ();
		PlayerPrefs.SetInt ("opcionElegida", opcion);
		Ejecutar ("clic botonCargarOpcionElegida");
		Fotogramas (2);
		return C<PG_Opciones_Visiones_Control> ("Opciones");
	}
}

/// <summary>
/// A web server on 127.0.0.1 that serves its files, with the Date header, and never answers for
/// "lento".
/// </summary>
public sealed class Servidor : IDisposable
{
	readonly HttpListener oyente = new HttpListener ();
	public readonly Dictionary<string, byte[]> ficheros = new Dictionary<string, byte[]> ();
	public readonly string url;

	public Servidor ()
	{
		TcpListener libre = new TcpListener (IPAddress.Loopback, 0);
		libre.Start ();
		url = "http://127.0.0.1:" + ((IPEndPoint)libre.LocalEndpoint).Port + "/";
		libre.Stop ();
		oyente.Prefixes.Add (url);
		oyente.Start ();
		Task.Run (Atender);
	}

	async Task Atender ()
	{
		while (oyente.IsListening) {
			HttpListenerContext c = await oyente.GetContextAsync ();
			string ruta = c.Request.Url.AbsolutePath.TrimStart ('/');
			if (ruta != "lento") {
				c.Response.StatusCode = ficheros.TryGetValue (ruta, out byte[] cuerpo) ? 200 : 404;
				c.Response.Close (cuerpo ?? new byte[0], false);
			}
		}
	}

	public void Dispose ()
	{
		oyente.Close ();
	}
}
