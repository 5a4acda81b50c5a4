/*
 * Plays background music and effects through three AudioSources, following the sound and music
 * flags on Gracz.Instance. Start registers the static Instance and starts a coroutine that cycles
 * through BackgroundClips without end. While each clip plays, that coroutine sets the music and
 * spin-loop volumes to 1 or 0 every frame, from the flags and whether time is paused. Single
 * effects go through PlaySfx, which drops the request when effects are off. Mute-change events set
 * a mixer parameter.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public UnityEngine.Audio.AudioMixer MainAudioMixer;
	public AudioSource MusicSource;
	public AudioSource SfxSource;
	public AudioSource SpinSoundSource;

	[Header("Dlugie utwory jako tlo")]
	public AudioClip[] BackgroundClips;

	[Header("Audio Clip for Click")]
	public AudioClip ClickSfx;

	[Header("Audio Clips for Win")]
	public AudioClip[] WinSfx;

	[Header("Audio Clips Spin")]
	public AudioClip SpinButtonSfx;
	public AudioClip StopSpinSfx;

	[Header("Audio Clip Bonus Winned")]
	public AudioClip BonusWinnedSfx;

	[Header("Audio Clip Coins Added")]
	public AudioClip CoinsAddedSfx;

	[Header("Audio Clip Diamond Added")]
	public AudioClip DiamondAddedSfx;

	[Header("Audio Clip Lucky Added")]
	public AudioClip LuckyAddedSfx;

	[Header("Audio Clip Level Up")]
	public AudioClip LevelUpAddedSfx;

	[Header("Audio Clip Deal Card")]
	public AudioClip DealCardSfx;
	public AudioClip FlipCardSFX;

	[Header("Audio Clip Open Bonus Chest")]
	public AudioClip OpenBonusChestSfx;

	// Use this for initialization
	void Start ()
	{
		Instance = this;
		StartBackgroundMusic();
	}

	void OnEnable()
	{
		// Subscribes only if Gracz.Instance already exists at enable time; nothing retries later.
		if(Gracz.Instance!=null)
		{
			Gracz.Instance.OnSoundMuteChange += OnSoundMuteChange;
		}
	}

	void OnDisable()
	{
		// Skips unsubscribing while Game.Quitting is set.
		if(!Game.Quitting && Gracz.Instance!=null)
		{
			Gracz.Instance.OnSoundMuteChange -= OnSoundMuteChange;
		}
	}

	void OnSoundMuteChange (object sender, System.EventArgs e)
	{
		// Effects on sets the exposed parameter to -16 dB; effects off sets it to -80 dB.
		if(Gracz.Instance.isSfxOn)
		{
			MainAudioMixer.SetFloat("FpsSoundVolume",-16f);
		}
		else
		{
			MainAudioMixer.SetFloat("FpsSoundVolume",-80f);
		}
	}

	public void PlayClickSound()
	{
		PlaySfx (ClickSfx);
	}

	public void PlayWinSound(int index)
	{
		// An index at or past the end falls back to clip 0; with three clips, index 5 plays
		// WinSfx[0].
		if(index>=WinSfx.Length)
		{
			index = 0;
		}

		PlaySfx (WinSfx[index]);
	}

	public void PlaySpinButtonSound()
	{
		PlaySfx (SpinButtonSfx);
	}

	public void PlaySpinningSound()
	{
		// Checks the flag only when starting; later volume on this source is set by the music
		// coroutine.
		if(!Gracz.Instance.isSfxOn)
		{
			return;
		}

		SpinSoundSource.Play();
	}

	public void StopSpinningSound()
	{
		SpinSoundSource.Stop();
	}

	public void PlayStopSpinSound()
	{
		PlaySfx (StopSpinSfx);
	}

	public void PlayBonusWinnedSound()
	{
		PlaySfx (BonusWinnedSfx);
	}

	public void PlayCoinsAdded()
	{
		PlaySfx (CoinsAddedSfx);
	}

	public void PlayDiamondAdded()
	{
		PlaySfx (DiamondAddedSfx);
	}

	public void PlayLuckyAdded()
	{
		PlaySfx (LuckyAddedSfx);
	}

	public void PlayLevelUp()
	{
		PlaySfx (LevelUpAddedSfx);
	}

	public void PlayDealCard()
	{
		PlaySfx (DealCardSfx);
	}

	public void PlayFlipCard()
	{
		PlaySfx (FlipCardSFX);
	}

	public void PlayOpenBonusChest()
	{
		PlaySfx (OpenBonusChestSfx);
	}

	// ========================================================================================

	void PlaySfx(AudioClip clip)
	{
		if(!Gracz.Instance.isSfxOn)
		{
			return;
		}

		// All effects share SfxSource, so starting a new one cuts off whichever effect is still
		// playing.
		SfxSource.clip = clip;
		SfxSource.Play ();
	}

	public void StartBackgroundMusic()
	{
		StartCoroutine (BackgroundMusicPlay());
	}

	IEnumerator BackgroundMusicPlay()
	{
		while(true)
		{
			int i = 0;

			while(i<BackgroundClips.Length)
			{
				// Stopping and reassigning the clip here means each track starts from its
				// beginning.
				MusicSource.Stop();
				
				MusicSource.clip = BackgroundClips[i];
				MusicSource.Play ();

				while(MusicSource.isPlaying)
				{
					// Yields before adjusting, so volumes update from the next frame on, once per
					// frame while the clip plays.
					yield return null;

					// The music keeps playing at zero volume rather than pausing, so it keeps
					// advancing while muted or while timeScale is 0.
					if(Gracz.Instance.isMusicOn && Time.timeScale>0)
					{
						MusicSource.volume = 1;
					}
					else
					{
						MusicSource.volume = 0;
					}

					if(Gracz.Instance.isSfxOn && Time.timeScale>0)
					{
						SpinSoundSource.volume = 1;
					}
					else
					{
						SpinSoundSource.volume = 0;
					}
				}
				i++;
			}
		}
	}
}
