/*
 * Sets the attached Image's sprite from Localizator by key, at Start if the key is non-empty or
 * whenever setKey is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedImage : MonoBehaviour{
	public string key;
	// Use this for initialization
	void Start() {
        if (!key.Equals(string.Empty))
        {
            GetComponent<Image>().sprite = Localizator.GetSpriteValue(key);
        }
	}

	public void setKey(string key){
        GetComponent<Image>().sprite = Localizator.GetSpriteValue(key);
	}
}
