using UnityEngine;

/// <summary>
/// Reskinning helper; the scripts only name it as a type.
/// </summary>
public class PG_Reskinator_General : MonoBehaviour
{
}
