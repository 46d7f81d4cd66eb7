/*
 * Draws a full-screen prompt that asks the player for a review, with two image buttons: one opens
 * the app review and the other loads the "Carousel" scene, each playing a click sound.
 */
using UnityEngine;

public class ReviewScript : MonoBehaviour {
	public GUISkin reviewSkin;
	public Texture2D background;
	public AudioClip buttonClick;

	void OnGUI() {
		GUI.skin = reviewSkin;
		// The layout uses a 1024×768 space scaled to the screen; on a 2048×1536 screen each
		// rectangle is doubled.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1024.0f, Screen.height / 768.0f, 1.0f));
		GUI.DrawTexture(new Rect(0, 0, 1024, 768), background);
		GUI.Label(new Rect(150, 130, 724, 200), "User reviews help us develop outstanding apps.");
		GUI.Label(new Rect(50, 350, 924, 200), "Would you like to review this game?");
		if(GUI.Button(new Rect(210, 530, 184, 56), "", reviewSkin.customStyles[0])) {
			AudioSource.PlayClipAtPoint(buttonClick, camera.transform.position);
			Device.launchAppReview();
		}
		if(GUI.Button(new Rect(500, 530, 314, 56), "", reviewSkin.customStyles[1])) {
			AudioSource.PlayClipAtPoint(buttonClick, camera.transform.position);
			Application.LoadLevel("Carousel");
		}
	}
}
