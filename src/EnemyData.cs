/// <summary>
/// Per mission: 0 enemy life, 1 enemy max cost, 2 starting cost of both sides, 3-12 the enemy deck's
/// card IDs. Three missions make a chapter; the last one is the final battle.
/// </summary>
public static class EnemyData {
	public static int[,] MissionData = {
		{10,8,4, 0,10,0,10,1,3,0,10,1,3},
		{14,9,4, 0,1,2,10,3,8,9,11,0,10},
		{18,10,5, 2,4,5,1,3,8,11,10,9,0},
		{22,11,5, 5,2,4,7,8,1,9,11,3,0},
		{26,12,6, 6,5,7,4,2,8,11,9,3,1},
		{30,14,6, 6,7,5,4,2,8,11,9,3,1},
	};
}
