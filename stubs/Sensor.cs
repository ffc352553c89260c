// Plain stand-in for the device's light sensor plug-in (Plugin<Sensor>): the start feeds it the
// readings that a player types, and it hands them to OnLightChanged while started.
using System;

public class Plugin<T> where T : new()
{
	public static T Instance = new T ();
}

public class Sensor
{
	public enum Type
	{
		LIGHT
	}

	public enum Sampling
	{
		SENSOR_DELAY_GAME
	}

	bool iniciado;

	public event Action<float> OnLightChanged;

	public bool IsSupported (Type tipo)
	{
		return true;
	}

	public void Start (Type tipo, Sampling muestreo)
	{
		iniciado = true;
	}

	public void Stop (Type tipo)
	{
		iniciado = false;
	}

	public void Lectura (float valor)
	{
		if (iniciado) {
			OnLightChanged?.Invoke (valor);
		}
	}
}
