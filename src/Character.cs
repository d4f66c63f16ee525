/*
 * Showcase model that spins while unlocked and swaps its meshes between a diffuse shader and
 * shaderBlack according to isLock.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	[HideInInspector]
	public bool isLock;

	public string id = "001";
	public string name = "Character";
	public string priceFormat = string.Empty;

	public MeshRenderer[] charMesh;
	public Shader shaderBlack;
	private Shader shaderNormal;
	private float rotateSpeed = 1f;

	void Awake ()
	{
		shaderNormal = Shader.Find ("Legacy Shaders/Diffuse");
		UpdateCharacter ();
	}

	void Update ()
	{
		if (isLock) {
			return;
		}
		// After SpeedUp sets 10, speed drops by 0.05 each frame back to 1 degree per frame, which
		// takes about 180 frames.
		if (rotateSpeed > 1f) {
			rotateSpeed -= 0.05f;
		} else if (isLock) {
			rotateSpeed = 1f;
		} else {
			rotateSpeed = 1f;
		}
		transform.Rotate (Vector3.up, rotateSpeed);
	}

	public void SpeedUp ()
	{
		rotateSpeed = 10f;
	}

	/// <summary>
	/// Must be called again after isLock changes, since the shaders are not updated otherwise.
	/// </summary>
	public void UpdateCharacter ()
	{
		if (charMesh.Length <= 0) {
			return;
		}
		for (int i = 0; i < charMesh.Length; i++) {
			if (isLock) {
				charMesh [i].material.shader = shaderBlack;
			} else {
				charMesh [i].material.shader = shaderNormal;
			}
		}
	}
}
