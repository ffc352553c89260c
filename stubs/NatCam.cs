// Plain stand-in for the device camera plug-in (NatCamU.Core): there is no camera here, so it keeps
// what is set on it and prints what the camera would do.
using System;

namespace NatCamU.Core
{
	public enum TorchMode
	{
		Off,
		On
	}

	public enum ResolutionPreset
	{
		FullHD,
		HD,
		Low
	}

	public enum ExposureMode
	{
		AutoExpose,
		Locked
	}

	public static class NatCam
	{
		public static DeviceCamera Camera = DeviceCamera.RearCamera;

		public static void Play ()
		{
			Console.WriteLine ("[NatCam] Play");
		}

		public static void Pause ()
		{
			Console.WriteLine ("[NatCam] Pause");
		}

		public static void Release ()
		{
			Console.WriteLine ("[NatCam] Release");
		}
	}

	public class DeviceCamera
	{
		public static DeviceCamera FrontCamera = new DeviceCamera ("front");
		public static DeviceCamera RearCamera = new DeviceCamera ("rear");

		string nombre;
		TorchMode linterna;
		ExposureMode exposicion;
		public float ZoomRatio = 1f;
		/// <summary>
		/// Zoom and exposure ranges are fixed numbers in this stub, whereas the real plug-in reads
		/// them from the device's camera.
		/// </summary>
		public float MaxZoomRatio = 4f;
		public float ExposureBias;
		public float MinExposureBias = -2f;
		public float MaxExposureBias = 2f;
		public ResolutionPreset resolucion;

		DeviceCamera (string nombre)
		{
			this.nombre = nombre;
		}

		public TorchMode TorchMode {
			get { return linterna; }
			set {
				linterna = value;
				Console.WriteLine ("[NatCam] " + nombre + " torch " + value);
			}
		}

		public ExposureMode ExposureMode {
			get { return exposicion; }
			set {
				exposicion = value;
				Console.WriteLine ("[NatCam] " + nombre + " exposure " + value);
			}
		}

		public void SetPreviewResolution (ResolutionPreset preset)
		{
			resolucion = preset;
			Console.WriteLine ("[NatCam] " + nombre + " resolution " + preset);
		}
	}
}
