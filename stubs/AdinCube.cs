// Plain stand-in for the ad service (AdinCube): no ad service runs here, so it never has an ad
// ready. Only a test's own call can make a rewarded video ready; Show then completes it.
using System;

public static class AdinCube
{
	public static class Rewarded
	{
		internal static bool listo;

		public static bool IsReady ()
		{
			return listo;
		}

		public static void Show ()
		{
			if (listo) {
				listo = false;
				AdinCubeRewardedEventManager.Completar ();
			}
		}

		public static void Fetch ()
		{
			Console.WriteLine ("[AdinCube] no rewarded video to fetch");
		}
	}

	public static class Interstitial
	{
		public static void Show ()
		{
			Console.WriteLine ("[AdinCube] no interstitial to show");
		}
	}
}

public static class AdinCubeRewardedEventManager
{
	public static event Action OnAdCompleted;

	internal static void Completar ()
	{
		OnAdCompleted?.Invoke ();
	}
}
