/*
 * Tests the privacy window on Startscreen against the replacement server started by Session: the
 * loading text, the scrollable policy, the consent toggle with Apply, and the lost-connection path
 * with Retry. The stored consent keeps the window away on later starts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrivacyTests : Session
{
    [Fact]
    public void TheWindowLoadsThePolicyAndApplyStoresConsent()
    {
        Player.Start("Startscreen");
        // Before any wait the request has not finished, so the button still shows Loading.
        Assert.Equal("Loading...", TextOf("PolicyButton"));
        Run("wait 0.1");
        Assert.Equal("Privacy Policy", TextOf("PolicyButton"));
        Assert.True(Get<Button>("PolicyButton").interactable);
        Run("click PolicyButton");
        Text policy = Get<Text>("PolicyText");
        Assert.StartsWith("Privacy Policy (served by the replacement privacy server)", policy.text);
        RectTransform content = (RectTransform)GameObject.Find("Content").transform;
        // The content is sized to the text's preferred height and placed down by half of that
        // height.
        Assert.Equal(policy.preferredHeight, content.sizeDelta.y);
        Assert.Equal(-policy.preferredHeight / 2, content.anchoredPosition.y);
        Assert.Contains("Apply is not interactable", Run("click Apply"));
        // Two toggles return it to off, so Apply stays disabled until the third toggle.
        Run("click Toggle", "click Toggle");
        Assert.False(Get<Button>("Apply").interactable);
        Run("click Toggle", "click Apply");
        Assert.Equal(1, PlayerPrefs.GetInt("PrivacyPolicyApplyWindow.Appear", 0));
        Assert.Null(GameObject.Find("PrivacyWindow"));
        Player.Start("Startscreen");
        Assert.Null(GameObject.Find("PrivacyWindow"));
    }

    [Fact]
    public void WhenBothAddressesFailTheWindowShowsLostConnectionAndRetryLoads()
    {
        // The server is restarted in finally so that later tests still find it if an assertion
        // here fails.
        PrivacyServer.Stop();
        try
        {
            Player.Start("Startscreen");
            Run("wait 0.0333");
            Assert.Equal("Loading...", TextOf("PolicyButton"));
            Run("wait 0.0333");
            Assert.Equal("No internet connection", TextOf("PolicyButton"));
            Assert.False(Get<Button>("PolicyButton").interactable);
        }
        finally
        {
            PrivacyServer.Start();
        }
        Run("click Retry", "wait 0.1");
        Assert.Equal("Privacy Policy", TextOf("PolicyButton"));
        Assert.NotNull(GameObject.Find("Apply"));

        // With reachability set to none, the message shows even though the server is running
        // again.
        Application.internetReachability = NetworkReachability.NotReachable;
        Player.Start("Startscreen");
        Run("wait 0.1");
        Assert.Equal("No internet connection", TextOf("PolicyButton"));
    }
}
