/*
 * Forces timeScale to 1 so the scaled-time wait can elapse, waits Duration seconds, then loads
 * NewMainMenu via Loader.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashEffect : MonoBehaviour {
	public CanvasGroup m_Alpha;
    public float Duration;
    public float LerpStart;
    public float LerpEnd;
	// Use this for initialization
	IEnumerator Start () {
        Time.timeScale = 1;
		yield return new WaitForSeconds(Duration);
        Loader.LoadLevel("NewMainMenu");
	}
}
