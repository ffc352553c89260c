/*
 * A base class that gives its subclasses lazy access to five shared scene components. Each
 * property searches the scene with FindObjectOfType the first time it is read and caches the
 * result. It searches again whenever the cached value compares as null, and it returns null if no
 * such object exists.
 */
using UnityEngine;

public class PG_Clase_Comunicadora : MonoBehaviour
{
	PG_Control_Audio_Efectos _PG_Control_Audio_Efectos;
	public PG_Control_Audio_Efectos pg_Control_Audio_Efectos{
		get{ 
			// Unity's overloaded == treats a destroyed component as null, so a cached object that
			// was destroyed triggers a fresh search instead of being returned.
			if (_PG_Control_Audio_Efectos == null) {
				_PG_Control_Audio_Efectos = FindObjectOfType<PG_Control_Audio_Efectos> ();
			}
			return _PG_Control_Audio_Efectos;
		}
	}

	PG_Utiles_WebCamFondo _PG_Utiles_WebCamFondo;
	public PG_Utiles_WebCamFondo pg_Utiles_WebCamFondo{
		get{ 
			if (_PG_Utiles_WebCamFondo == null) {
				_PG_Utiles_WebCamFondo = FindObjectOfType<PG_Utiles_WebCamFondo> ();
			}
			return _PG_Utiles_WebCamFondo;
		}
	}

	PG_Manager_Mensajes _PG_Manager_Mensajes;
	public PG_Manager_Mensajes pg_Manager_Mensajes{
		get{ 
			if (_PG_Manager_Mensajes == null) {
				_PG_Manager_Mensajes = FindObjectOfType<PG_Manager_Mensajes> ();
			}
			return _PG_Manager_Mensajes;
		}
	}

	PG_ContadorDeMonedas _PG_ContadorDeMonedas;
	public PG_ContadorDeMonedas pg_ContadorDeMonedas{
		get{ 
			if (_PG_ContadorDeMonedas == null) {
				_PG_ContadorDeMonedas = FindObjectOfType<PG_ContadorDeMonedas> ();
			}
			return _PG_ContadorDeMonedas;
		}
	}

	PG_Reskinator_General _PG_Reskinator_General;
	public PG_Reskinator_General pg_Reskinator_General{
		get{ 
			if (_PG_Reskinator_General == null) {
				_PG_Reskinator_General = FindObjectOfType<PG_Reskinator_General> ();
			}
			return _PG_Reskinator_General;
		}
	}

}
