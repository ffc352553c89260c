// Plain stand-in for Unity's Android bridge (AndroidJavaClass): there is no Android here, so a call
// is printed, as the share sheet that it would open.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		string clase;

		public AndroidJavaClass (string clase)
		{
			this.clase = clase;
		}

		public void CallStatic (string metodo, params object[] argumentos)
		{
			Console.WriteLine ("[Android] " + clase + "." + metodo + "(" + string.Join (" | ", argumentos) + ")");
		}
	}
}
