/*
 * One button starts or stops a Replay recording of the main camera at screen size. Each frame the
 * button turns red while recording, the multithreading toggle is locked, and the toggle's state is
 * copied into the static MultiThreading flag.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using NatCorderU.Core;

public class TestRec : MonoBehaviour {

    public Button Rec;
    public Toggle RecMultiThreading;

    public static bool MultiThreading = false;


    // Use this for initialization
    void Start () {
        Rec.onClick.AddListener(Record);
    }

    // Update is called once per frame
    void Update()
    {
        Rec.GetComponent<Image>().color = Replay.IsRecording ? Color.red : Color.white;
        RecMultiThreading.interactable = !Replay.IsRecording;
        MultiThreading = RecMultiThreading.isOn;
    }

      private void Record () {
          if (!Replay.IsRecording) {
		var configuration = new Configuration (Screen.width, Screen.height, 25, 5909759, 3);
		Replay.StartRecording (Camera.main,configuration, OnVideo, null);
      	}
      	else
      		Replay.StopRecording();
	}

	/// <summary>
	/// Receives the saved recording's path, logs it and plays it full screen.
	/// </summary>
	private void OnVideo (string path) {
		Debug.Log ("Saved recording to: "+path);
		Handheld.PlayFullScreenMovie (path);
	}
}
