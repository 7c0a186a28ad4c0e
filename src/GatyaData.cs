/// <summary>
/// Cards that the normal gacha gives: card ID, weight, the chapter from which it appears.
/// </summary>
public static class GatyaData {
	public static int[,] NormalGatyaDatas = {
		{0,30,1},{1,30,1},{2,20,1},{3,20,1},{4,10,1},{5,10,1},
		{6,3,1},{7,3,1},{8,20,1},{9,20,1},{10,30,1},{11,10,2},
	};
}
