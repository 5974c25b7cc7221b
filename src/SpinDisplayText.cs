using UnityEngine;
using UnityEngine.UI;

public class SpinDisplayText : MonoBehaviour {

	public Text SpinText;
	public string OppositeActiveText;
	public string OppositeinActiveText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshed every frame from the static flag, so the label follows changes without an
		// event.
		SpinText.text = TrickJoystik.oppositeSpin ? OppositeActiveText : OppositeinActiveText;
	}
}
