/// <summary>
/// Arena type names plus three-entry price and prize tables; at index 0, CoinPrice is 100 and
/// CoinPrize is 180.
/// </summary>
class ArenaConstant{
	public static string ArenaType_Coin = "Coin";
	public static string ArenaType_Diamond = "Diamond";
	public static int[] CoinPrice = {100, 1000, 3000};
	public static int[] DiamondPrice = {10, 50, 100};
	public static int[] CoinPrize = {180, 1600, 5000};
	public static int[] DiamondPrize = {15, 70, 150};
}
