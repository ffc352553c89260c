/*
 * A clickable button for one numbered option. At start it shows the lock icon that matches the
 * option's stored requirement type, or an open lock with the price hidden when the option is
 * unlocked, and it copies the stored coin price into its label. A press shrinks the button and
 * plays effect 0. A release restores the scale and then does one of three things: shows the survey
 * message, shows the requirement message for a locked option, or saves the option in
 * "opcionElegida" and moves the main camera to target 5, 6 or 3. All of its state comes from
 * PlayerPrefs keys ending in varOpcionElegida. Presses are ignored while the message manager's
 * bloqueoBotones is set.
 */
using UnityEngine;

public class PG_Boton_Elegir_Opcion : PG_Clase_Comunicadora
{
	private int varNivelRequerido;
	/// <summary>
	/// Option number used as the suffix of every PlayerPrefs key this button reads.
	/// </summary>
	public int varOpcionElegida;
	/// <summary>
	/// Parsed from the stored requirement string on release. Values 1 to 6 pick a message, and any
	/// other number shows none.
	/// </summary>
	private int varTipoDesbloqueo;

	/// <summary>
	/// One lock object per requirement type 1 to 6. MostrarCandado activates at most one of them.
	/// </summary>
	public GameObject candadoTipo_1;
	public GameObject candadoTipo_2;
	public GameObject candadoTipo_3;
	public GameObject candadoTipo_4;
	public GameObject candadoTipo_5;
	public GameObject candadoTipo_6;

	public GameObject candadoAbierto;

	public GameObject precioMonedas;

	/// <summary>
	/// irArriba is checked before irAbajo, so if both are set the camera goes to target 5. With
	/// neither set it goes to target 3.
	/// </summary>
	public bool irArriba;
	public bool irAbajo;

	bool aplicacionPausada;
	public int ordenEnCapaMonedas;

	public TextMesh textoPrecio;

	Vector3 reestablecerBoton;
	Vector3 reducirBoton;

	void Start ()
	{
		MostrarCandado ();
		// The price text gets its own sorting order so it draws in the chosen layer position.
		textoPrecio.GetComponent<MeshRenderer> ().sortingOrder = ordenEnCapaMonedas;
		textoPrecio.text = PlayerPrefs.GetString ("file_MonedasRequeridasOpcion_" + varOpcionElegida.ToString ());

		// Both scales are captured once, so repeated presses never compound. The shrunk scale
		// divides x and y by 1.2 and keeps z, so 1.2 becomes 1.0.
		reducirBoton = new Vector3 (transform.localScale.x / 1.2f, transform.localScale.y / 1.2f, transform.localScale.z);

		reestablecerBoton = new Vector3 (transform.localScale.x, transform.localScale.y, transform.localScale.z);
	}

	void OnMouseDown ()
	{
		if (pg_Manager_Mensajes.bloqueoBotones) {
			return;
		}
		pg_Control_Audio_Efectos.PlayEfectoSonido (0);

		gameObject.transform.localScale = reducirBoton;
	}

	void OnMouseUp ()
	{
		if (pg_Manager_Mensajes.bloqueoBotones) {
			return;
		}

		gameObject.transform.localScale = reestablecerBoton;

		// This check runs before the lock check, so while the survey is enabled and not yet done,
		// pressing any option only shows the survey message.
		if (PlayerPrefs.GetString ("mostrarEncuesta") == "1" && PlayerPrefs.GetInt ("encuestaRealizada") == 0) {
			pg_Manager_Mensajes.MostrarMensaje (pg_Manager_Mensajes.MensajeEncuesta, true, 0, false, false, false, false);
			return;
		}

		// Only the exact string "0" counts as locked here. Any other stored value goes to the
		// camera branch.
		if (PlayerPrefs.GetString ("opcionDesbloqueada_" + varOpcionElegida.ToString ()) == "0") {
			// Trim removes surrounding whitespace before parsing. A non-numeric value makes
			// int.Parse throw, which ends the handler before opcionElegida is saved.
			varTipoDesbloqueo = int.Parse (PlayerPrefs.GetString ("file_TipoRequerimientoOpcion_" + varOpcionElegida.ToString ()).Trim ());
			// The option is saved even while it is locked, so "opcionElegida" always holds the
			// last option pressed past this point.
			PlayerPrefs.SetInt ("opcionElegida", varOpcionElegida);
			// Requirement messages appear only while control_mensajes_general is 0; otherwise a
			// locked press does nothing visible.
			if (varTipoDesbloqueo == 1 && PlayerPrefs.GetInt ("control_mensajes_general") == 0) {
				pg_Manager_Mensajes.MostrarMensaje (pg_Manager_Mensajes.MensajeOpcion_1, true, 0, false, false, true, false);
			}
			if (varTipoDesbloqueo == 2 && PlayerPrefs.GetInt ("control_mensajes_general") == 0) {
				pg_Manager_Mensajes.MostrarMensaje (pg_Manager_Mensajes.MensajeOpcion_2, true, 0, false, false, true, false);
			}
			if (varTipoDesbloqueo == 3 && PlayerPrefs.GetInt ("control_mensajes_general") == 0) {
				pg_Manager_Mensajes.MostrarMensaje (pg_Manager_Mensajes.MensajeOpcion_3, true, 0, false, false, true, false);
			}
			if (varTipoDesbloqueo == 4 && PlayerPrefs.GetInt ("control_mensajes_general") == 0) {
				pg_Manager_Mensajes.MostrarMensaje (pg_Manager_Mensajes.MensajeOpcion_4, true, 0, false, false, true, false);
			}
			if (varTipoDesbloqueo == 5 && PlayerPrefs.GetInt ("control_mensajes_general") == 0) {
				pg_Manager_Mensajes.MostrarMensaje (pg_Manager_Mensajes.MensajeOpcion_5, true, 0, false, false, true, false);
			}
			if (varTipoDesbloqueo == 6 && PlayerPrefs.GetInt ("control_mensajes_general") == 0) {
				pg_Manager_Mensajes.MostrarMensaje (pg_Manager_Mensajes.MensajeOpcion_6, true, 0, false, false, true, false);
			}
		} else {
			if (irArriba) {
				PlayerPrefs.SetInt ("opcionElegida", varOpcionElegida);
				pg_Manager_Mensajes.MoverCamaraPrincipal (true, false, 5, 0f, 0f, 0);
			} else if (irAbajo) {
				PlayerPrefs.SetInt ("opcionElegida", varOpcionElegida);
				pg_Manager_Mensajes.MoverCamaraPrincipal (true, false, 6, 0f, 0f, 0);
			} else {
				PlayerPrefs.SetInt ("opcionElegida", varOpcionElegida);
				pg_Manager_Mensajes.MoverCamaraPrincipal (true, false, 3, 0f, 0f, 0);
			}
		}
	}

	/// <summary>
	/// Also invoked through SendMessage by PG_ContadorDeMonedas after each coin recount, so the
	/// icons follow newly unlocked options.
	/// </summary>
	public void MostrarCandado ()
	{
		print ("mostrar candado");
		candadoTipo_1.SetActive (false);
		candadoTipo_2.SetActive (false);
		candadoTipo_3.SetActive (false);
		candadoTipo_4.SetActive (false);
		candadoTipo_5.SetActive (false);
		candadoTipo_6.SetActive (false);
		candadoAbierto.SetActive (false);

		// The open lock shows only for the exact value "1", and the price is hidden only in that
		// case.
		if (PlayerPrefs.GetString ("opcionDesbloqueada_" + varOpcionElegida.ToString ()) == "1") {
			candadoAbierto.SetActive (true);
			precioMonedas.SetActive (false);
		} else {
			// The raw stored string is compared here without Trim, unlike the parse in OnMouseUp.
			// A value with surrounding whitespace therefore activates no lock icon.
			if (PlayerPrefs.GetString ("file_TipoRequerimientoOpcion_" + varOpcionElegida.ToString ()) == "1") {
				candadoTipo_1.SetActive (true);
			}
			if (PlayerPrefs.GetString ("file_TipoRequerimientoOpcion_" + varOpcionElegida.ToString ()) == "2") {
				candadoTipo_2.SetActive (true);
			}
			if (PlayerPrefs.GetString ("file_TipoRequerimientoOpcion_" + varOpcionElegida.ToString ()) == "3") {
				candadoTipo_3.SetActive (true);
			}
			if (PlayerPrefs.GetString ("file_TipoRequerimientoOpcion_" + varOpcionElegida.ToString ()) == "4") {
				candadoTipo_4.SetActive (true);
			}
			if (PlayerPrefs.GetString ("file_TipoRequerimientoOpcion_" + varOpcionElegida.ToString ()) == "5") {
				candadoTipo_5.SetActive (true);
			}
			if (PlayerPrefs.GetString ("file_TipoRequerimientoOpcion_" + varOpcionElegida.ToString ()) == "6") {
				candadoTipo_6.SetActive (true);
			}
		}
	}
}
