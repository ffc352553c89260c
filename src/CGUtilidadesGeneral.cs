using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shared helpers: the remote configuration file, the option unlocks by coins or level, and the
/// analytics calls.
/// </summary>
public static class CGUtilidadesGeneral
{
	public interface ILeeFicheroRemoto
	{
		void lecturaTerminada (int estado, string texto, int indiceFichero);
	}

	// Besides the file_Opcion_N_Candado_M keys, the only ones that the scripts read with GetInt;
	// every other key of the file is stored as a string.
	static readonly string[] clavesEnteras = { "diasParaDesbloquearCandadosFuncionalidades", "mp_cantidadAnuncios" };

	/// <summary>
	/// Downloads the file and hands its text to lecturaTerminada with state 0, or its error with
	/// state 1.
	/// </summary>
	public static IEnumerator LeerFicheroRemoto (ILeeFicheroRemoto lector, string url, int indiceFichero)
	{
		WWW www = new WWW (url);
		while (!www.isDone) {
			yield return null;
		}
		if (www.error == null) {
			lector.lecturaTerminada (0, www.text, indiceFichero);
		} else {
			lector.lecturaTerminada (1, www.error, indiceFichero);
		}
	}

	/// <summary>
	/// Writes each "clave=valor" line of the file into PlayerPrefs; a line without a key is skipped.
	/// </summary>
	public static void AnalizarConfigurador (string texto)
	{
		foreach (string linea in texto.Split ('\n')) {
			int igual = linea.IndexOf ('=');
			if (igual < 1) {
				continue;
			}
			string clave = linea.Substring (0, igual).Trim ();
			string valor = linea.Substring (igual + 1).Trim ();
			if (clave.StartsWith ("file_Opcion_") || Array.IndexOf (clavesEnteras, clave) >= 0) {
				PlayerPrefs.SetInt (clave, int.Parse (valor));
			} else {
				PlayerPrefs.SetString (clave, valor);
			}
		}
	}

	/// <summary>
	/// Opens each locked option whose requirement is met: type "1" by monedasTotales, type "2" by
	/// LEVEL. Type "6", days, is opened by PG_Control_Fecha_Internet.
	/// </summary>
	public static void ComprobarBloqueoOpciones ()
	{
		for (int i = 1; i < 10; i++) {
			string tipo = PlayerPrefs.GetString ("file_TipoRequerimientoOpcion_" + i);
			if (PlayerPrefs.GetString ("opcionDesbloqueada_" + i) == "0"
			    && ((tipo == "1" && PlayerPrefs.GetInt ("monedasTotales") >= int.Parse (PlayerPrefs.GetString ("file_MonedasRequeridasOpcion_" + i)))
			    || (tipo == "2" && PlayerPrefs.GetInt ("LEVEL") >= int.Parse (PlayerPrefs.GetString ("file_NivelRequeridoOpcion_" + i))))) {
				PlayerPrefs.SetString ("opcionDesbloqueada_" + i, "1");
			}
		}
	}

	public static void GAEmpezarSesion ()
	{
		Analitica.EmpezarSesion ();
	}

	public static void GAEvento (string categoria, string accion, string etiqueta, long valor = 0)
	{
		Analitica.Evento (categoria, accion, etiqueta, valor);
	}

	public static void GAException ()
	{
		Analitica.Excepcion ();
	}
}
