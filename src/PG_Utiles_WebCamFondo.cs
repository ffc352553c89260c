using UnityEngine;

/// <summary>
/// Camera background helper; the scripts only name it as a type.
/// </summary>
public class PG_Utiles_WebCamFondo : MonoBehaviour
{
}
