/*
 * Screenshots one camera. Capture renders it into a screen-sized RenderTexture. A later
 * WriteCapture reads those pixels, saves them as a PNG in the persistent data folder and shows
 * them on a UI image or texture. The first Awake in a run deletes old PNGs there and can write an
 * icon file.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class CaptureCam : MonoBehaviour
{
	public static CaptureCam Instance = null;
	public Camera cameraComponent;

	private RenderTexture rt;

	public bool debugFollow;

	private int captureWidth;
	private int captureHeight;

	private Texture2D pola;
	private const float polaroidScale = 0.33f;

	/// <summary>
	/// Static, so the PNG cleanup runs once per application run even when the scene reloads.
	/// </summary>
	protected static bool hasInit;
	public bool isUseIcon;
	public Texture2D iconTexture;

	public void Capture ()
	{
		captureWidth = Screen.width;
		captureHeight = Screen.height;

		if (rt != null) {
			Destroy (rt);
		}
		// 24 is the depth buffer bit count; the previous texture is destroyed first so repeated
		// captures don't accumulate.
		rt = new RenderTexture (captureWidth, captureHeight, 24);

		cameraComponent.targetTexture = rt;
		cameraComponent.Render ();
		cameraComponent.targetTexture = null;
	}

	public void WriteCapture (string fileName, Image polaroidRenderer)
	{
		// Does nothing unless Capture has run, which also sets the size used here.
		if (rt != null) {
			Texture2D screenShot = new Texture2D (captureWidth, captureHeight, TextureFormat.RGB24, false);
			RenderTexture.active = rt;
			screenShot.ReadPixels (new Rect (0, 0, captureWidth, captureHeight), 0, 0);
			cameraComponent.targetTexture = null;
			RenderTexture.active = null;

			byte[] bytes = screenShot.EncodeToPNG ();

			string filePath = Path.Combine (Application.persistentDataPath, fileName);

			Debug.Log ("CaptureCam.WriteCapture:" + fileName + " path:" + filePath);

			File.WriteAllBytes (filePath, bytes);

			// Apply uploads the read pixels to the GPU so the sprite shows them; the PNG was
			// already encoded from the CPU copy.
			screenShot.Apply ();
			polaroidRenderer.sprite = Sprite.Create (screenShot, new Rect (0, 0, captureWidth, captureHeight), new Vector2 (0.5f, 0.5f));
		}
	}

	public void WriteCapture (string fileName, UITexture polaroidRenderer)
	{
		if (rt != null) {
			Texture2D screenShot = new Texture2D (captureWidth, captureHeight, TextureFormat.RGB24, false);
			RenderTexture.active = rt;
			screenShot.ReadPixels (new Rect (0, 0, captureWidth, captureHeight), 0, 0);
			cameraComponent.targetTexture = null;
			RenderTexture.active = null;

			byte[] bytes = screenShot.EncodeToPNG ();

			string filePath = Path.Combine (Application.persistentDataPath, fileName);

			Debug.Log ("CaptureCam.WriteCapture:" + fileName + " path:" + filePath);

			File.WriteAllBytes (filePath, bytes);

			screenShot.Apply ();
			if (polaroidRenderer) {
				polaroidRenderer.mainTexture = screenShot;
			}
		}
	}

	void Awake ()
	{
		Instance = this;
		if (!hasInit) { 
			hasInit = true;
			// Deletion runs before the icon is written, so Icon.png survives the cleanup.
			deleteImage (Application.persistentDataPath);
			if (isUseIcon) {
				initImageIcon ();
			}
		}
	}

	void initImageIcon ()
	{
		byte[] bytes = iconTexture.EncodeToPNG ();
		string filePath = Path.Combine (Application.persistentDataPath, "Icon.png");

		Debug.Log ("CaptureCam.WriteCapture:Icon.png path:" + filePath);

		File.WriteAllBytes (filePath, bytes);

		iconTexture.Apply ();
	}

	void deleteImage (string srcFolder)
	{
		DirectoryInfo dir = new DirectoryInfo (srcFolder);
		FileInfo[] files = dir.GetFiles ();
		foreach (FileInfo file in files) {
			// The extension match is case-sensitive, so a .PNG file is kept.
			if (file.Extension == ".png") {
				file.Delete ();
			}
		}
	}
}
