/*
 * Sets the attached Text's string from Localizator by key, at Start if the key is non-empty or
 * whenever setKey is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour{
	public string key;
	// Use this for initialization
	void Start() {
        if (!key.Equals(string.Empty))
        {
            GetComponent<Text>().text = Localizator.GetTextValue(key);
        }
	}

	public void setKey(string key){
        GetComponent<Text>().text = Localizator.GetTextValue(key);
	}
}
