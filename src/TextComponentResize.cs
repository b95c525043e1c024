/*
 * Fits a scroll view's Content rect to the text's preferred height and resets the text's vertical
 * offset, every time the object is enabled or CallResize is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextComponentResize : MonoBehaviour
{
    [SerializeField]
    private Text TextComponent;

    [SerializeField]
    private RectTransform Content;

    private float coeff = 1f;

    private void OnEnable()
    {
        CallResize();
    }

    public void CallResize()
    {
        // With no Text assigned, nothing changes; Content must then still be assigned.
        if (TextComponent != null)
        {
            // Содержимое ScrollView подгоняется под высоту текста.
            Content.sizeDelta = new Vector2(Content.sizeDelta.x, TextComponent.preferredHeight);
            // Y becomes minus half the text height, so a preferred height of 400 gives -200.
            Content.anchoredPosition = new Vector2(Content.anchoredPosition.x, -TextComponent.preferredHeight / 2);
            // Обнуление позиции текста.
            TextComponent.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(TextComponent.gameObject.GetComponent<RectTransform>().anchoredPosition.x, 0);
        }
    }
}
