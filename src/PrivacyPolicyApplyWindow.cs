/*
 * Runs a consent window for a privacy policy: it downloads the policy text, shows it, and records
 * acceptance in PlayerPrefs so later runs hide the window or jump straight to a configured scene.
 * Awake calls Init, which shows the loading state and starts the _LoadPolicyText coroutine when
 * the network is reachable. The coroutine tries each address in Urls in order and drives
 * isPoliticsLoaded and isPoliticsLoading. SetInterfaceToCurrentState turns those two flags into
 * panels and button states, and the checkbox handler unlocks the button that calls ApplyPolicy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;

public class PrivacyPolicyApplyWindow : MonoBehaviour
{
    [SerializeField]
    private string NorvarixKey = "YOUR_PRIVACY_APP_KEY";
    /// <summary>
    /// Addresses tried in order; CurrentUrl is the index of the next one to request.
    /// </summary>
    string[] Urls = { "http://privacy-service.example/api/privacy/", "http://policy-text.example/privacy_text.php/" };

    [SerializeField]
    private GameObject Apply, Policy, Check;
    [SerializeField]
    private Text PolicyText;
    [SerializeField]
    private RectTransform Window, Content;

    public float FontCoefficient = 2f;

    private string PolicyTextReceived = string.Empty;

    [SerializeField]
    private Text PolicyEnterText;
    [SerializeField]
    private Button PolicyEnterTextButton, ApplyButton;

    public bool EnableWindowScaling = false;
    [Header("If EnableWindowScaling true")]
    [SerializeField]
    private float ChangedSizeH;

    [SerializeField]
    private float WindowY;
    
    private bool isPoliticsLoaded = false;
    private bool isPoliticsLoading = false;

    /// <summary>
    /// PlayerPrefs key whose value 1 marks the policy as accepted; 0, the default when the key is
    /// absent, means not yet accepted.
    /// </summary>
    private string PrefsKey = "PrivacyPolicyApplyWindow.Appear";

    /// <summary>
    /// Mirrors the consent checkbox: starting at false, the first CheckBoxChanged call enables
    /// ApplyButton and the second disables it again.
    /// </summary>
    private bool toogleValue = false;

    public bool TestOffOnCompile = true;
    /// <summary>
    /// When true, the stored acceptance is ignored so the window shows again.
    /// </summary>
    public bool Test = false;
    [Header("Next Scene Load")]
    public bool LoadNextSceneOn = false;
    public string NextScene;

    private int CurrentUrl = 0;
    void Awake()
    {
        // An accepted policy with scene loading on skips the download and leaves for NextScene at
        // once. Test is read here before TestOffOnCompile clears it below, so this check uses the
        // inspector value.
        if (LoadNextSceneOn && !Test && PlayerPrefs.GetInt(PrefsKey, 0) == 1)
        {
            SceneManager.LoadScene(NextScene);
        }
        else
        {
            Init();
            if (TestOffOnCompile)
            {
                Test = false;
            }
        }
    }

    void OnEnable()
    {
        // Unity calls this after Awake, so with TestOffOnCompile set it sees Test already cleared
        // and hides an accepted window.
        if (!Test && PlayerPrefs.GetInt(PrefsKey, 0) == 1)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called from the apply button: stores acceptance before deactivating, then loads NextScene
    /// only when scene loading is on and a scene name is set.
    /// </summary>
    public void ApplyPolicy()
    {
        PlayerPrefs.SetInt(PrefsKey, 1);
        gameObject.SetActive(false);
        if (LoadNextSceneOn)
        {
            if (!NextScene.Equals(string.Empty))
            {
                SceneManager.LoadScene(NextScene);
            }
        }
    }

    /// <summary>
    /// Retry entry point while the text is not loaded. Once every address has failed, CurrentUrl is
    /// set back to 0 so the retry starts again from the first address.
    /// </summary>
    public void CheckConnection()
    {
        if (!isPoliticsLoaded)
        {
            if (CurrentUrl >= Urls.Length)
            {
                CurrentUrl = 0;
            }
            Init();
        }
    }

    /// <summary>
    /// Centering both anchors makes sizeDelta the real height and places the window WindowY units
    /// from the parent's center; the width is kept.
    /// </summary>
    public void ChangeWindowSize()
    {
        if (EnableWindowScaling)
        {
            if (Window != null)
            {
                Window.anchorMax = new Vector2(0.5f, 0.5f);
                Window.anchorMin = new Vector2(0.5f, 0.5f);
                Window.sizeDelta = new Vector2(Window.sizeDelta.x, ChangedSizeH);
                Window.anchoredPosition = new Vector2(Window.anchoredPosition.x, WindowY);
            }
        }
    }

    private void Init()
    {
        // The loading state is shown first; with no network it is replaced at once by the
        // lost-connection state, and no request is made.
        isPoliticsLoading = true;
        SetInterfaceToCurrentState();
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isPoliticsLoading = false;
            SetInterfaceToCurrentState();

        }
        else
        {   
            LoadPolicyText();
        }
    }

    

    private void LoadPolicyText()
    {
        Debug.Log("Called");
        StartCoroutine(_LoadPolicyText());

    }

    /// <summary>
    /// Requests Urls[CurrentUrl] + NorvarixKey + "/"; for a key "abc" the request goes to the first
    /// address plus "abc/". Each failure moves to the next address through Init. After the last one
    /// the window stays in the lost-connection state until CheckConnection.
    /// </summary>
    IEnumerator _LoadPolicyText()
    {
        string url = Urls[CurrentUrl] + NorvarixKey + "/";
        WWW www = new WWW(url);
        yield return www;

        // A null error means the request completed; the body must still parse as JSON to count as
        // success.
        if (www.error == null)
        {
            JSONNode APIData = JSON.Parse(www.text);
            Debug.Log(APIData);
            if (APIData != null)
            {
                Debug.Log("Smthg Recieved");
                // Only the "privacy" field is displayed, and the loaded flags change only when
                // PolicyText is assigned.
                PolicyTextReceived = APIData["privacy"];
                if (PolicyText != null)
                {
                    PolicyText.text = PolicyTextReceived;
                    isPoliticsLoaded = true;
                    isPoliticsLoading = false;

                    SetInterfaceToCurrentState();
                }
            }
            else
            {
                // An unparsable body is handled like a network error: show lost connection,
                // advance to the next address, and retry through Init if one remains.
                isPoliticsLoading = false;

                SetInterfaceToCurrentState();
                CurrentUrl++;
                if (CurrentUrl < Urls.Length)
                {
                    Init();
                }
            }
        }
        else
        {
            isPoliticsLoading = false;

            SetInterfaceToCurrentState();
            CurrentUrl++;
            if (CurrentUrl < Urls.Length)
            {
                Init();
            }

            Debug.Log("WWW Error: " + www.error);
            Debug.Log(CurrentUrl);
        }
    }
    

    /// <summary>
    /// Maps the flags to three states. The loading block runs last, so it overrides the other
    /// branch whenever isPoliticsLoading is true. In the loaded state ApplyButton keeps whatever
    /// CheckBoxChanged set, so consent still gates acceptance.
    /// </summary>
    private void SetInterfaceToCurrentState()
    {
        if (isPoliticsLoaded)
        {
            PolicyEnterText.text = PrivacyLocalizator.GetTextValue("PrivacyPolicy.PolicyText");
            PolicyEnterTextButton.interactable = true;
            Apply.SetActive(true);
            Check.SetActive(false);
            Policy.SetActive(true);
        }
        else
        {
            PolicyEnterText.text = PrivacyLocalizator.GetTextValue("PrivacyPolicy.LostIntenetConnection");
            PolicyEnterTextButton.interactable = false;
            ApplyButton.interactable = false;
            Apply.SetActive(false);
            Check.SetActive(true);
            Policy.SetActive(false);
        }

        if (isPoliticsLoading)
        {
            PolicyEnterText.text = PrivacyLocalizator.GetTextValue("PrivacyPolicy.Loading");
            PolicyEnterTextButton.interactable = false;
            ApplyButton.interactable = false;
            Apply.SetActive(false);
            Check.SetActive(true);
            Policy.SetActive(false);
        }
    }

    public void CheckBoxChanged()
    {
        if (toogleValue)
        {
            ApplyButton.interactable = false;
            toogleValue = false;
        }
        else
        {
            ApplyButton.interactable = true;
            toogleValue = true;
        }
    }
}
