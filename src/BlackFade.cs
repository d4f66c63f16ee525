/*
 * Keeps a loading overlay alive across scene loads; Fade eases its alpha toward 0, then hides it
 * at full opacity for the next ShowLoading.
 */
using UnityEngine;

public class BlackFade : MonoBehaviour
{
	public SpriteRenderer spiteBg;

	private float Delay = 5f;

	private float alphaTarget;
	private float Alpha;
	private bool fade;

	void Start ()
	{
		DontDestroyOnLoad (this.gameObject);
	}

	void OnEnable ()
	{

	}

	public void ShowLoading ()
	{
		spiteBg.gameObject.SetActive (true);
	}

	void Update ()
	{
		if (fade) {
			Alpha = spiteBg.color.a;
			// With Delay 5 and 0.02 s frames, each step keeps 90% of the alpha, so 1 drops under
			// 0.1 in about 22 frames.
			Alpha = Mathf.Lerp (Alpha, this.alphaTarget, this.Delay * Time.deltaTime);
			spiteBg.color = new Color (1, 1, 1, Alpha);
		}

		if (Mathf.Abs (0 - Alpha) < 0.1f) {
			spiteBg.color = new Color (1, 1, 1, 1);
			Alpha = 1f;
			alphaTarget = 1f;
			fade = false;
			spiteBg.gameObject.SetActive (false);
		}
	}

	public void Fade ()
	{
		fade = true;
		alphaTarget = 0f;
	}
}
