using UnityEngine;

/// <summary>
/// Fills the table of text lines from the text file shipped in Resources, one entry a line: line n
/// of the file is read at index n-1.
/// </summary>
public class PG_Manager_Traducciones : PG_Clase_Comunicadora
{
	public static string[] lineasTextoMotorMultilenguaje;

	void Awake ()
	{
		lineasTextoMotorMultilenguaje = Resources.Load<TextAsset> ("Traducciones").text.Split ('\n');
	}
}
