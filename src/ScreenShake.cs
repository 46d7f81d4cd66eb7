using UnityEngine;
using System.Collections;

// Shakes the camera it sits on: up to fury pixels each frame, for a time in ms, then puts it back.
public class ScreenShake : MonoBehaviour
{
	public int fury;

	public IEnumerator Shake(float duration)
	{
		Vector3 rest = transform.position;
		float endTime = Time.time + duration / 1000f;
		while (Time.time < endTime) {
			transform.position = new Vector3(rest.x + UnityEngine.Random.Range(-fury, fury + 1), rest.y + UnityEngine.Random.Range(-fury, fury + 1), rest.z);
			yield return null;
		}
		transform.position = rest;
	}
}
