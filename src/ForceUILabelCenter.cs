/*
 * Sets the attached UILabel's alignment to centered once, when the component starts.
 */
using UnityEngine;

public class ForceUILabelCenter : MonoBehaviour {

	void Start () {
		GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;
	}
}
