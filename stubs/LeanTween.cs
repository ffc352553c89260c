// Small working replacement for LeanTween, the tween library that the scripts call and that no
// registry here serves: value, scale, moveX, moveLocalX and cancel, with the LTDescr calls that the
// scripts chain. The engine stand-in advances the tweens once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LTDescr
{
	internal GameObject objeto;
	internal float tiempo;
	internal float retraso;
	internal float transcurrido;
	internal int vueltas = -1;
	internal Action<float> aplicar;
	internal Action<float> alActualizar;
	internal Action alTerminar;
	internal Func<float, float> curva = t => t;

	public LTDescr setOnUpdate (Action<float> accion)
	{
		alActualizar = accion;
		return this;
	}

	public LTDescr setOnComplete (Action accion)
	{
		alTerminar = accion;
		return this;
	}

	public LTDescr setDelay (float segundos)
	{
		retraso = segundos;
		return this;
	}

	/// <summary>
	/// Each loop goes to the end and back; 0 loops runs until the tween is cancelled.
	/// </summary>
	public LTDescr setLoopPingPong (int veces)
	{
		vueltas = veces;
		return this;
	}

	public LTDescr setEaseOutElastic ()
	{
		curva = t => t <= 0f || t >= 1f ? t : MathF.Pow (2f, -10f * t) * MathF.Sin ((10f * t - 0.75f) * 2f * MathF.PI / 3f) + 1f;
		return this;
	}

	public LTDescr setEaseInOutElastic ()
	{
		curva = t => t <= 0f || t >= 1f ? t : t < 0.5f
			? -MathF.Pow (2f, 20f * t - 10f) * MathF.Sin ((20f * t - 11.125f) * 2f * MathF.PI / 4.5f) / 2f
			: MathF.Pow (2f, -20f * t + 10f) * MathF.Sin ((20f * t - 11.125f) * 2f * MathF.PI / 4.5f) / 2f + 1f;
		return this;
	}
}

public static class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr> ();

	static LTDescr Nuevo (GameObject objeto, float tiempo, Action<LTDescr, float> aplicar)
	{
		LTDescr d = new LTDescr { objeto = objeto, tiempo = tiempo };
		d.aplicar = f => aplicar (d, f);
		tweens.Add (d);
		return d;
	}

	public static LTDescr value (GameObject objeto, float desde, float hasta, float tiempo)
	{
		return Nuevo (objeto, tiempo, (d, f) => d.alActualizar?.Invoke (desde + (hasta - desde) * f));
	}

	public static LTDescr value (float desde, float hasta, float tiempo)
	{
		return value (null, desde, hasta, tiempo);
	}

	public static LTDescr scale (GameObject objeto, Vector3 hasta, float tiempo)
	{
		// The start scale is read at the call, while LeanTween reads it when the delay ends, so a
		// delayed tween here starts from the scale the object had at the call.
		Vector3 desde = objeto.transform.localScale;
		return Nuevo (objeto, tiempo, (d, f) => objeto.transform.localScale = desde + (hasta - desde) * f);
	}

	public static LTDescr moveX (GameObject objeto, float x, float tiempo)
	{
		Vector3 desde = objeto.transform.position;
		return Nuevo (objeto, tiempo, (d, f) => objeto.transform.position = new Vector3 (desde.x + (x - desde.x) * f, objeto.transform.position.y, objeto.transform.position.z));
	}

	public static LTDescr moveLocalX (GameObject objeto, float x, float tiempo)
	{
		Vector3 desde = objeto.transform.localPosition;
		return Nuevo (objeto, tiempo, (d, f) => objeto.transform.localPosition = new Vector3 (desde.x + (x - desde.x) * f, objeto.transform.localPosition.y, objeto.transform.localPosition.z));
	}

	public static void cancel (GameObject objeto)
	{
		tweens.RemoveAll (d => ReferenceEquals (d.objeto, objeto));
	}

	/// <summary>
	/// Called by the engine stand-in each frame. A tween of a destroyed object stops.
	/// </summary>
	public static void Actualizar (float segundos)
	{
		foreach (LTDescr d in tweens.ToList ()) {
			if (!tweens.Contains (d)) {
				continue;
			}
			if (!ReferenceEquals (d.objeto, null) && d.objeto == null) {
				tweens.Remove (d);
				continue;
			}
			d.transcurrido += segundos;
			if (d.transcurrido < d.retraso) {
				continue;
			}
			float avance = d.tiempo > 0f ? (d.transcurrido - d.retraso) / d.tiempo : float.MaxValue;
			float limite = d.vueltas < 0 ? 1f : d.vueltas == 0 ? float.MaxValue : 2f * d.vueltas;
			bool fin = avance >= limite;
			avance = Math.Min (avance, limite);
			int tramo = (int)Math.Min (avance, 1e6f);
			float f = avance - tramo;
			try {
				d.aplicar (d.curva (tramo % 2 == 1 ? 1f - f : f));
				if (fin) {
					tweens.Remove (d);
					d.alTerminar?.Invoke ();
				}
			} catch (Exception e) {
				tweens.Remove (d);
				Debug.Log (e);
			}
		}
	}
}
