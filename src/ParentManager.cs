/*
 * Handlers for the parent-area buttons. They open web pages, build Facebook and Twitter share
 * links whose store link depends on the territory, and show the rating prompt.
 */
using UnityEngine;

public class ParentManager : MonoBehaviour
{
    public void CosmicPressed()
    {
        Application.OpenURL("http://www.example-studio.example");
    }

    public void FacebookPressed()
    {
        // A territory other than the two checked leaves url and appId empty.
        string url = string.Empty;
        string appId = string.Empty;
        if (Translator.currentTerritory == Translator.Territory.UsLatinAmerican)
        {
            url = "http://play.google.com/apps/details?id=com.examplestudio.poppycatus";
            appId = "YOUR_FACEBOOK_APP_ID_US";
        }
        else if (Translator.currentTerritory == Translator.Territory.UkCastillian)
        {
            url = "http://play.google.com/apps/details?id=com.examplestudio.poppycatgb";
            appId = "YOUR_FACEBOOK_APP_ID_UK";
        }
        Application.OpenURL("http://www.facebook.com/dialog/feed?app_id="+ appId + "&link="+ WWW.EscapeURL(url) + "&name=" + WWW.EscapeURL("Poppy Cat") + "&description=" + WWW.EscapeURL("Kids love playing Poppy Cat Goes to the Market - Check it out!") + "&picture=" + WWW.EscapeURL("http://www.example-studio.example/wp-content/uploads/2014/11/intro_sceen_v112-401x300.png") + "&redirect_uri=" + WWW.EscapeURL("http://www.facebook.com"));
    }

    public void GiftPressed()
    {
        string url = string.Empty;
        if (Translator.currentTerritory == Translator.Territory.UsLatinAmerican)
        {
            url = "http://play.google.com/apps/details?id=com.examplestudio.poppycatus";
        }
        else if (Translator.currentTerritory == Translator.Territory.UkCastillian)
        {
            url = "http://play.google.com/apps/details?id=com.examplestudio.poppycatgb";
        }
        // For any other territory, an empty string is passed to OpenURL.
        Application.OpenURL(url);
    }

    public void MomPressed()
    {
        Application.OpenURL("https://momswithapps.com/example-studio");
    }

    public void PrivacyPressed()
    {
        Application.OpenURL("http://www.example-studio.example/privacy/");
    }

    public void RatePressed()
    {
        UniRate.Instance.ShowPrompt();
    }

    public void SupportPressed()
    {
        Application.OpenURL("http://www.example-studio.example/support/");
    }

    public void TwitterPressed()
    {
        // Stays null for other territories. The concatenation below then adds nothing after the
        // message.
        string url = null;

        if (Translator.currentTerritory == Translator.Territory.UsLatinAmerican)
        {
            url = "http://play.google.com/apps/details?id=com.examplestudio.poppycatus";
        }
        else if (Translator.currentTerritory == Translator.Territory.UkCastillian)
        {
            url = "http://play.google.com/apps/details?id=com.examplestudio.poppycatgb";
        }
        
        // The store link is added inside the tweet text before escaping, so it is encoded along
        // with the message.
        Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL("Kids love playing Poppy Cat Goes to the Market - Check it out! " + url) + "&lang=" + WWW.EscapeURL("en"));
    }
}
