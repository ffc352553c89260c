// Plain stand-in for the analytics service: none runs here, so each call is printed.
using System;

public static class Analitica
{
	public static void EmpezarSesion ()
	{
		Console.WriteLine ("[analytics] session started");
	}

	public static void Evento (string categoria, string accion, string etiqueta, long valor)
	{
		Console.WriteLine ("[analytics] event " + categoria + " " + accion + " " + etiqueta + " " + valor);
	}

	public static void Excepcion ()
	{
		Console.WriteLine ("[analytics] exception check");
	}
}
