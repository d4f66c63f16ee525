/*
 * Plays one-shot effects by GameSoundType through the AudioSource on this object. The latest Awake
 * sets the static Instance that other scripts call. Types with several clips pick one at random,
 * and unmapped types play nothing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public AudioClip uiOpenGiftSound;
	public AudioClip playerDieSound;
	public AudioClip tapStartSound;
	public AudioClip coinGetSound;
	public AudioClip hitShipSound;
	public AudioClip gachaResultSound;
	public AudioClip waterSplashSound;
	public AudioClip clickButtonWrongSound;
	public AudioClip saveDropperSound;
	public AudioClip bigBoomSound;
	public AudioClip boxBoomSound;


	public AudioClip[] buttonSound;
	public AudioClip[] bannerSound;
	public AudioClip[] scrollTapSound;

	public GameObject gameMusic;
	AudioSource audioSource;


	void Awake ()
	{
		Instance = this;
		// Requires an AudioSource on the same GameObject; PlayOneShot lets clips overlap rather
		// than cut each other off.
		audioSource = GetComponent<AudioSource> ();
	}

	public void PlaySoundByType (GameSoundType type)
	{
		switch (type) {
		case GameSoundType.UIOpenGift:
			audioSource.PlayOneShot (uiOpenGiftSound);
			break;
		case GameSoundType.UIBanner:
			// Random.Range with ints excludes the maximum, so length 3 yields 0, 1 or 2. An empty
			// array puts the index out of range, so each array needs at least one clip.
			audioSource.PlayOneShot (bannerSound [Random.Range (0, bannerSound.Length)]);
			break;
		case GameSoundType.ClickButton:
			audioSource.PlayOneShot (buttonSound [Random.Range (0, buttonSound.Length)]);
			break;
		case GameSoundType.PlayerDie:
			audioSource.PlayOneShot (playerDieSound);
			break;
		case GameSoundType.UIScrollTap:
			audioSource.PlayOneShot (scrollTapSound [Random.Range (0, scrollTapSound.Length)]);
			break;
		case GameSoundType.TapTapStart:
			audioSource.PlayOneShot (tapStartSound);
			break;
		case GameSoundType.GetCoin:
			audioSource.PlayOneShot (coinGetSound);
			break;
		case GameSoundType.HitShip:
			audioSource.PlayOneShot (hitShipSound);
			break;
		case GameSoundType.UIGachaResult:
			audioSource.PlayOneShot (gachaResultSound);
			break;
		case GameSoundType.WaterSplash:
			audioSource.PlayOneShot (waterSplashSound);
			break;
		case GameSoundType.ClickButtonWrong:
			audioSource.PlayOneShot (clickButtonWrongSound);
			break;
		case GameSoundType.SaveDropper:
			audioSource.PlayOneShot (saveDropperSound);
			break;
		case GameSoundType.BigBoom:
			audioSource.PlayOneShot (bigBoomSound);
			break;
		case GameSoundType.BoxBoom:
			audioSource.PlayOneShot (boxBoomSound);
			break;
		default:
			break;
		}
	}
}
