/*
 * Activates the serialized privacy window object as soon as this component wakes.
 */
using UnityEngine;

public class PrivacyWindowControl : MonoBehaviour {
    [SerializeField]
    private GameObject PrivacyWindow;

    void Awake()
    {
        PrivacyWindow.SetActive(true);
    }
}
