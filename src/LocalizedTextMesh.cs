/*
 * Sets the TextMesh's text once in Awake from Language.Get, using keyValue as the lookup key.
 */
using UnityEngine;

[RequireComponent (typeof (TextMesh))]
public class LocalizedTextMesh : MonoBehaviour {

	public string keyValue;

	public void Awake()
	{
		LocalizeTextMesh(keyValue);
	}

	public void LocalizeTextMesh(string keyValue){
		// Only null is rejected with an error; an empty key still goes to Language.Get.
		if (keyValue == null) 
		{
			Debug.LogError("Please set the KeyValue that should be used for this TextMesh (" + name + ")");
			return;
		}
		TextMesh text = gameObject.GetComponent<TextMesh>();
		text.text = Language.Get (keyValue);
	}
}
