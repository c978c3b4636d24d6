/*
 * Presses the menu buttons and checks from the printed lines that each store link, the ad and the
 * game scene each appear once.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void Menu_buttons_open_the_store_show_an_ad_and_start_the_game()
    {
        Run("click btnRate btnMore btnObdato", "click btnPlay");

        Assert.Equal(1, Count("open: https://play.google.com/store/apps/details?id=com.obdato.textanddrive"));
        Assert.Equal(1, Count("open: https://play.google.com/store/apps/developer?id=ObdaTo"));
        Assert.Equal(1, Count("ad: interstitial"));
        Assert.Equal(1, Count("scene: Game"));
        Assert.Equal("0 KM", Label("txtScore"));
    }
}
