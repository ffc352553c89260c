/*
 * Shows a stored amount in this object's text component. Start picks a PlayerPrefs value by
 * tipoCantidad: a string for the coin amounts, or the LEVEL integer as text. It then writes that
 * value to a UI Text if one is present, otherwise to a TextMesh. With neither component nothing is
 * written. The value is read once, so later changes are not shown.
 */
using UnityEngine;

public class PG_Escribir_Cantidades : PG_Clase_Comunicadora {

    public enumTipoCantidad tipoCantidad;
	public enum enumTipoCantidad
	{
		monedasPorVideo,
		monedasPorEncuesta,
        monedasPorCompartir,
        monedasPorMiniJuego,
        monedasPorDisparoLaser,
        monedasPorDescarga,
		nivelConseguido
	}


	UnityEngine.UI.Text Texto;
	TextMesh TextoMesh;

	string textoParaEscribir;
	void Start () 
	{
        if(tipoCantidad == enumTipoCantidad.monedasPorCompartir)
        {
            textoParaEscribir = PlayerPrefs.GetString("monedasPorCompartir");
        }

		if(tipoCantidad == enumTipoCantidad.monedasPorDescarga)
		{
			textoParaEscribir = PlayerPrefs.GetString("monedasPorDescarga");
		}

		if(tipoCantidad == enumTipoCantidad.monedasPorDisparoLaser)
		{
			textoParaEscribir = PlayerPrefs.GetString("monedasDisparoLaser");
		}

		if(tipoCantidad == enumTipoCantidad.monedasPorEncuesta)
		{
			textoParaEscribir = PlayerPrefs.GetString("monedasPorEncuesta");
		}

		if(tipoCantidad == enumTipoCantidad.monedasPorMiniJuego)
		{
			// monedasPorMiniJuego reads the key "monedasFactor", and monedasPorDisparoLaser above
			// reads "monedasDisparoLaser"; neither key matches its enum name.
			textoParaEscribir = PlayerPrefs.GetString("monedasFactor");
		}

		if(tipoCantidad == enumTipoCantidad.monedasPorVideo)
		{
			textoParaEscribir = PlayerPrefs.GetString("monedasPorVideo");
		}

		if(tipoCantidad == enumTipoCantidad.nivelConseguido)
		{
			textoParaEscribir = PlayerPrefs.GetInt("LEVEL").ToString();
		}

		Texto = gameObject.GetComponent<UnityEngine.UI.Text>();
		TextoMesh = gameObject.GetComponent<TextMesh>();

		// If both components exist, only the UI Text is updated.
		if(Texto != null)
		{
			Texto.text = textoParaEscribir;
		}
		else if(TextoMesh != null)
		{
			TextoMesh.text = textoParaEscribir;
		}
		
	}
	

}
