/*
 * Sets the image's background sprite once in Awake, based on the device's system language.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedBack : MonoBehaviour
{
    [SerializeField] private Image LocalizedImage;
    /// <summary>
    /// Index 0 is the default; index 1 is used for Russian.
    /// </summary>
    [SerializeField] private Sprite[] Backs;
    void Awake()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            LocalizedImage.sprite = Backs[1];
        }
        else
        {
            LocalizedImage.sprite = Backs[0];
        }
    }
}
