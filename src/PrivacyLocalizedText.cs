using UnityEngine;
using UnityEngine.UI;

public class PrivacyLocalizedText : MonoBehaviour{
	public string key;
	// Use this for initialization

	void Awake() {
        // An empty key leaves the Text as authored; a null key would throw here rather than being
        // skipped.
        if (!key.Equals(string.Empty))
        {
            string value = PrivacyLocalizator.GetTextValue(key);
            //only applied if the Game Object has a Text component
            if (GetComponent<Text>() != null)
            {
                GetComponent<Text>().text = value;
            }
        }
	}

	public void setKey(string key){
        GetComponent<Text>().text = PrivacyLocalizator.GetTextValue(key);
	}
}
