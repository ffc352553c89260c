/*
 * A sound player that survives scene loads. Start adds one AudioSource per effect clip and one
 * looping AudioSource per music clip to this object, so indices match the clip arrays set in the
 * Inspector. The mute and unmute methods store flags in PlayerPrefs, and the play methods check
 * those flags before playing. Both source arrays are null until Start runs.
 */
using UnityEngine;

public class PG_Control_Audio_Efectos : PG_Clase_Comunicadora
{
	AudioSource[] reproductorAudio;

	public AudioClip[] efectoSonido;

	AudioSource[] reproductorMusica;

	public AudioClip[] musicaDeFondo;

	void Awake ()
	{
		// This keeps the object across scene loads, where PG_Clase_Comunicadora's lookups keep
		// finding it.
		DontDestroyOnLoad (this);
	}

	void Start ()
	{
		reproductorAudio = new AudioSource[efectoSonido.Length];
		reproductorMusica = new AudioSource[musicaDeFondo.Length];

		for (int i = 0; i < efectoSonido.Length; i++) {
			print (i);
			reproductorAudio [i] = gameObject.AddComponent<AudioSource> ();
			reproductorAudio [i].clip = efectoSonido [i];
			reproductorAudio [i].playOnAwake = false;


		}
		for (int i = 0; i < musicaDeFondo.Length; i++) {
			reproductorMusica [i] = gameObject.AddComponent<AudioSource> ();
			reproductorMusica [i].clip = musicaDeFondo [i];
			reproductorMusica [i].playOnAwake = false;
			reproductorMusica [i].loop = true;
		}
	}

	public void SilenciarAudio ()
	{

		for (int i = 0; i < efectoSonido.Length; i++) {
			reproductorAudio [i].Stop ();
		}
		PlayerPrefs.SetInt ("pg_reproducirAudio", 0);
	}

	public void SilenciarMusica ()
	{

		for (int i = 0; i < musicaDeFondo.Length; i++) {
			reproductorMusica [i].Stop ();
		}
		PlayerPrefs.SetInt ("pg_reproducirMusica", 0);
	}

	/// <summary>
	/// Unmuting only sets the flag and restarts nothing. Sound resumes on the next play call, which
	/// is why the music toggle calls PlayMusica afterward.
	/// </summary>
	public void ReproducirAudio ()
	{
		PlayerPrefs.SetInt ("pg_reproducirAudio", 1);
	}

	public void ReproducirMusica ()
	{
		PlayerPrefs.SetInt ("pg_reproducirMusica", 1);
	}




	public void StopSonido (int numeroSonido)
	{
		// Clears loop so a sound started with a duration stops for good.
		reproductorAudio [numeroSonido].Stop ();
		reproductorAudio [numeroSonido].loop = false;
	}

	public void PlayEfectoSonido (int numeroSonido, float duracionSegundos = 0, float duracionDelay= 0)
	{
		// An index at or beyond the clip count throws IndexOutOfRangeException before the null
		// check.
		if (PlayerPrefs.GetInt ("pg_reproducirAudio") == 1 && reproductorAudio [numeroSonido] != null) {
			// A zero duration plays the clip once after duracionDelay. Any other duration loops
			// the clip and uses a 1 to 10 LeanTween value tween purely as a timer, so a duration
			// of 2 stops the loop after 2 seconds.
			if (duracionSegundos == 0) {
				reproductorAudio [numeroSonido].loop = false;
				reproductorAudio [numeroSonido].PlayDelayed (duracionDelay);
			} else {
				reproductorAudio [numeroSonido].loop = true;
				reproductorAudio [numeroSonido].PlayDelayed (duracionDelay);
				LeanTween.value (1, 10, duracionSegundos).setOnComplete (
					() => {
						reproductorAudio [numeroSonido].Stop ();
						reproductorAudio [numeroSonido].loop = false;
					}


				);
			}

		}
	}

	public void PlayMusica (int numeroMusica)
	{
		if (PlayerPrefs.GetInt ("pg_reproducirMusica") == 1 && reproductorMusica [numeroMusica] != null) {
			reproductorMusica [numeroMusica].Play ();
		}
	}
}
