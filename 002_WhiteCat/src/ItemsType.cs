/*
 * How a ready item is paid (ItemsData.PayType).
 */
public static class ItemsType
{
    public const int Coin = 1;
    public const int Diamond = 2;
}
