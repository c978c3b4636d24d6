// A plain stand-in for the ad plug-in: there is no ad service here, so an interstitial is only a
// line on the screen.
public class SA_Singleton<T> where T : class, new()
{
    static T created;

    public static T instance
    {
        get
        {
            if (created == null)
            {
                created = new T();
            }
            return created;
        }
    }
}

public class UM_AdManager : SA_Singleton<UM_AdManager>
{
    public void Init()
    {
    }

    public void StartInterstitialAd()
    {
        System.Console.WriteLine("ad: interstitial");
    }
}
