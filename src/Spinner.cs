/*
 * After three seconds, appends ". " three times half a second apart, clears the text, waits half a
 * second and repeats; the first round appends to the text already there.
 */
using UnityEngine;
using System.Collections;

public class Spinner : MonoBehaviour {
	private UnityEngine.UI.Text text;

	// Use this for initialization
	void Start () {
		text = GetComponent<UnityEngine.UI.Text>();
		StartCoroutine("Spin");
	}

	private IEnumerator Spin(){
		yield return Utils.GetDelay(3f);

		while(true){
			for(int i = 0; i < 3; i++){
				text.text = text.text + ". ";
				yield return Utils.GetDelay(0.5f);
			}

			text.text = string.Empty;
			yield return Utils.GetDelay(0.5f);

		}

	}

}
