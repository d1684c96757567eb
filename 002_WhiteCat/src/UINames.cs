/*
 * Screen names given to UIManager by constant.
 */
public static class UINames
{
    public const string UI_SplashScreen = "UI_SplashScreen";
}
