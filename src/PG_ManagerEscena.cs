/*
 * When the scene starts, calls OcultarCargandoEscena, sets varPantallaActual to 1 and plays music
 * 0.
 */
using UnityEngine;

public class PG_ManagerEscena : PG_Clase_Comunicadora {

	// Use this for initialization
	void Start () 
	{
        pg_Manager_Mensajes.OcultarCargandoEscena();
		pg_Manager_Mensajes.varPantallaActual = 1;
		pg_Control_Audio_Efectos.PlayMusica (0);
    }
}
