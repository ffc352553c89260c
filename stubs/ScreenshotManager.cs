// Plain stand-in for the screen capture plug-in (ScreenshotManager): there is no screen here, so it
// prints the capture, then reports it taken and saved to the gallery.
using System;
using UnityEngine;

public static class ScreenshotManager
{
	public static event Action<Texture2D> OnScreenshotTaken;
	public static event Action<string> OnScreenshotSaved;

	public static void SaveScreenshot (string nombre, string album, string extension)
	{
		string ruta = album + "/" + nombre + "." + extension;
		Console.WriteLine ("[Screenshot] " + ruta);
		OnScreenshotTaken?.Invoke (new Texture2D (1920, 1080));
		OnScreenshotSaved?.Invoke (ruta);
	}
}
