// Stand-in for the game's ad wrapper (AdMob, Chartboost): no ad service runs here, so each call only says what was asked.
using UnityEngine;

public class AdsTest : MonoBehaviour
{
    public static void _HideAdMobBanner(bool hide)
    {
        Debug.Log("Ad asked: _HideAdMobBanner(" + hide + ")");
    }

    public static void _ShowAdmobIntertitial()
    {
        Debug.Log("Ad asked: _ShowAdmobIntertitial");
    }

    public static void _ShowChartboostIntertitial()
    {
        Debug.Log("Ad asked: _ShowChartboostIntertitial");
    }
}
