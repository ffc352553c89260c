/*
 * A toggle button for either music or sound effects. On enable it shows the on or off graphic from
 * the stored pg_reproducirMusica or pg_reproducirAudio flag. On release it flips that flag through
 * PG_Control_Audio_Efectos and swaps the graphics. If both type flags are set, both blocks run
 * against the same pair of graphics.
 */
using UnityEngine;

public class PG_ConfiguradorBotonesAudio : PG_Clase_Comunicadora
{
	public GameObject botonActivado;
	public GameObject botonDesactivado;

	/// <summary>
	/// Chooses which stored flag the button reads and flips. Each flag is checked on its own.
	/// </summary>
	public bool tipoMusica;
	public bool tipoAudio;

	void OnEnable ()
	{

		if (tipoMusica) {
			if (PlayerPrefs.GetInt ("pg_reproducirMusica") == 1) {
				botonActivado.SetActive (true);
				botonDesactivado.SetActive (false);
			} else {
				botonActivado.SetActive (false);
				botonDesactivado.SetActive (true);
			}
		}

		if (tipoAudio) {
			if (PlayerPrefs.GetInt ("pg_reproducirAudio") == 1) {
				botonActivado.SetActive (true);
				botonDesactivado.SetActive (false);
			} else {
				botonActivado.SetActive (false);
				botonDesactivado.SetActive (true);
			}
		}

	}

	void OnMouseDown ()
	{
		// The scale is derived from the current scale, not from a stored value, so down and up
		// must come in pairs: 1 becomes about 0.833 and then returns to 1.0.
		gameObject.transform.localScale = new Vector3 (transform.localScale.x / 1.2f, transform.localScale.y / 1.2f, transform.localScale.z);
	}

	void OnMouseUp ()
	{
		gameObject.transform.localScale = new Vector3 (transform.localScale.x * 1.2f, transform.localScale.y * 1.2f, transform.localScale.z);

		if (tipoMusica) {
			if (PlayerPrefs.GetInt ("pg_reproducirMusica") == 1) {
				pg_Control_Audio_Efectos.SilenciarMusica ();
				botonActivado.SetActive (false);
				botonDesactivado.SetActive (true);

			} else {
				pg_Control_Audio_Efectos.ReproducirMusica ();
				botonActivado.SetActive (true);
				botonDesactivado.SetActive (false);
				// Track 0 starts right after ReproducirMusica has set the flag to 1, so
				// PlayMusica's flag check passes.
				pg_Control_Audio_Efectos.PlayMusica (0);
			}
		}

		if (tipoAudio) {
			if (PlayerPrefs.GetInt ("pg_reproducirAudio") == 1) {
				pg_Control_Audio_Efectos.SilenciarAudio ();
				botonActivado.SetActive (false);
				botonDesactivado.SetActive (true);
				// SilenciarAudio has just set the flag to 0, so this confirmation sound is skipped
				// when muting and heard only when unmuting.
				pg_Control_Audio_Efectos.PlayEfectoSonido (0);
			} else {
				pg_Control_Audio_Efectos.ReproducirAudio ();
				botonActivado.SetActive (true);
				botonDesactivado.SetActive (false);
				pg_Control_Audio_Efectos.PlayEfectoSonido (0);
			}
		}
	}
}
