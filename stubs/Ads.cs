// A plain stand-in for the ad plug-in: there is no ad service here, so an interstitial is only a
// line on the screen.
public class UM_AdManager
{
    public static UM_AdManager instance = new UM_AdManager();

    public void Init()
    {
    }

    public void StartInterstitialAd()
    {
        System.Console.WriteLine("ad: interstitial");
    }
}
