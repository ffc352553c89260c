/*
 * Drives a coin counter text. The total is computed as LEVEL times monedasFactor plus
 * monedasConseguidas and stored in monedasTotales. The coroutine recontarMonedas then counts the
 * shown number up toward that total, pulses the scale with LeanTween, plays effect 3 and refreshes
 * the option lock icons. It is started in Start, after darMonedas when asked to, and on the first
 * Update after OnApplicationPause. Each start stops running coroutines first, so only one count
 * runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PG_ContadorDeMonedas : PG_Clase_Comunicadora
{
	private string stringMarcador = "0";
	bool aplicacionPausada;
	/// <summary>
	/// The value currently displayed. It starts at 0 and is kept across restarts, so a new count
	/// continues from the shown number.
	/// </summary>
	int monedasInicio;

	bool animacionMonedas = true;

	Text textoMarcador;

	/// <summary>
	/// Cycles through 0 to 7, so effect 3 plays once every eight loop passes.
	/// </summary>
	int contadorUpdate;

	/// <summary>
	/// Each assigned object receives MostrarCandado through SendMessage at the start of every
	/// recount.
	/// </summary>
	public GameObject candado1;
	public GameObject candado2;
	public GameObject candado3;
	public GameObject candado4;
	public GameObject candado5;
	public GameObject candado6;


	// Use this for initialization
	void Start ()
	{
		textoMarcador = gameObject.GetComponent<Text> ();
		textoMarcador.text = stringMarcador;
		actualizarMonedasTotales ();

		StopAllCoroutines ();
		StartCoroutine (recontarMonedas ());
	}

	void cambiarEstadoAnimacion ()
	{
		animacionMonedas = true;
	}

	public void actualizarMonedasTotales ()
	{
		// For example, LEVEL 3 with monedasFactor "50" and 20 earned coins gives 170. A
		// non-numeric monedasFactor makes int.Parse throw.
		PlayerPrefs.SetInt ("monedasTotales", PlayerPrefs.GetInt ("LEVEL") * (int.Parse (PlayerPrefs.GetString ("monedasFactor"))) + PlayerPrefs.GetInt ("monedasConseguidas"));

	}

	public void darMonedas (string clavePlayerPrefs, bool actualizarMarcadorMonedas = true, int multiplicador = 1)
	{
		// Adds the amount stored as a string under clavePlayerPrefs, times multiplicador. A stored
		// "25" with a multiplier of 2 adds 50.
		PlayerPrefs.SetInt ("monedasConseguidas", PlayerPrefs.GetInt ("monedasConseguidas") + int.Parse (PlayerPrefs.GetString (clavePlayerPrefs)) * multiplicador);
		actualizarMonedasTotales ();

		if (actualizarMarcadorMonedas) {
			StopAllCoroutines ();
			StartCoroutine (recontarMonedas ());
		}
	}

	IEnumerator recontarMonedas ()
	{
		CGUtilidadesGeneral.ComprobarBloqueoOpciones ();

		if (candado1 != null) {
			candado1.SendMessage ("MostrarCandado");
		}
		if (candado2 != null) {
			candado2.SendMessage ("MostrarCandado");
		}
		if (candado3 != null) {
			candado3.SendMessage ("MostrarCandado");
		}
		if (candado4 != null) {
			candado4.SendMessage ("MostrarCandado");
		}
		if (candado5 != null) {
			candado5.SendMessage ("MostrarCandado");
		}
		if (candado6 != null) {
			candado6.SendMessage ("MostrarCandado");
		}

		// Cancels any running tween and resets the scale so each pulse starts from 1.
		LeanTween.cancel (gameObject);
		gameObject.transform.localScale = new Vector3 (1, 1, 1);

		LeanTween.scale (gameObject.transform.gameObject, new Vector3 (1.2f, 1.2f, 1.2f), 0.05f).setLoopPingPong (0);

		// The loop runs only while the total is above the shown value. If it is equal or lower,
		// the text keeps its last value.
		while (PlayerPrefs.GetInt ("monedasTotales") > monedasInicio) {
			if (contadorUpdate == 0) {
				pg_Control_Audio_Efectos.PlayEfectoSonido (3);
			}
			contadorUpdate++;
			if (contadorUpdate == 8) {
				contadorUpdate = 0;
			}

			// The step shrinks as the gap closes. Above 10000 it jumps in one frame to 10000 below
			// the total; above 1000 it steps 100; above 100 it steps 10; above 10 it steps 1 per
			// frame. For example, a total of 25000 shown from 0 jumps to 15000 and then climbs by
			// 100.
			if (PlayerPrefs.GetInt ("monedasTotales") - monedasInicio > 10000) {
				monedasInicio = monedasInicio + (PlayerPrefs.GetInt ("monedasTotales") - monedasInicio) - 10000;
				textoMarcador.text = (monedasInicio).ToString ();
				yield return null;
			} else if (PlayerPrefs.GetInt ("monedasTotales") - monedasInicio > 1000) {
				monedasInicio = monedasInicio + 100;
				textoMarcador.text = (monedasInicio).ToString ();
				yield return null;
			} else if (PlayerPrefs.GetInt ("monedasTotales") - monedasInicio > 100) {
				monedasInicio = monedasInicio + 10;
				textoMarcador.text = (monedasInicio).ToString ();
				yield return null;
			} else if (PlayerPrefs.GetInt ("monedasTotales") - monedasInicio > 10) {
				monedasInicio = monedasInicio + 1;
				textoMarcador.text = (monedasInicio).ToString ();
				yield return null;
			} else if (PlayerPrefs.GetInt ("monedasTotales") - monedasInicio > 2) {
				pg_Control_Audio_Efectos.PlayEfectoSonido (3);
				monedasInicio = monedasInicio + 1;
				textoMarcador.text = (monedasInicio).ToString ();
				yield return new WaitForSeconds (0.1f);
			} else if (PlayerPrefs.GetInt ("monedasTotales") - monedasInicio > 1) {
				monedasInicio = monedasInicio + 1;
				textoMarcador.text = (monedasInicio).ToString ();
				yield return null;
			} else {
				monedasInicio = PlayerPrefs.GetInt ("monedasTotales");
				textoMarcador.text = (monedasInicio).ToString ();
			}


		}
		// Stops the pulse and sets the scale back to 1 at once with a zero-length tween.
		LeanTween.cancel (gameObject);
		LeanTween.scale (gameObject.transform.gameObject, new Vector3 (1, 1, 1), 0);

	}

	// Update is called once per frame
	void Update ()
	{
		// The flag is set by OnApplicationPause, so the count restarts on the next frame after
		// that callback.
		if (aplicacionPausada) {
			aplicacionPausada = false;
			StopAllCoroutines ();
			StartCoroutine (recontarMonedas ());
		}
	}

	void OnApplicationPause ()
	{
		aplicacionPausada = true;
	}
}
