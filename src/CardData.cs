/// <summary>
/// Card and skill tables. CardDatas columns: 0 rarity (0..3), 1 row (0 front, 1 back), 2 AT, 3 life,
/// 4 attack time, 5 skill ID, 6 cost, 7 attack effect and sound (ICON.ATTACK).
/// </summary>
public static class CardData {
	public static int[,] CardDatas = {
		{0,0,2,5,1,0,2,0},		//0 兵士
		{0,1,2,3,2,7,2,1},		//1 弓兵（クリティカル）
		{1,0,3,7,2,6,3,0},		//2 騎士（ガード）
		{1,1,0,4,1,5,2,2},		//3 僧侶（攻撃0、マスター回復）
		{2,1,3,4,2,4,4,2},		//4 魔術師（攻撃力ダウン）
		{2,0,3,8,3,1,4,0},		//5 聖騎士（召喚時攻撃力アップ）
		{3,0,5,10,3,2,6,3},		//6 竜（召喚時固定ダメージ）
		{3,1,2,6,2,3,5,2},		//7 魔女（スタン）
		{1,0,2,6,1,8,3,0},		//8 修道士（死亡時回復）
		{1,1,1,4,1,10,2,1},		//9 吟遊詩人（死亡時コストアップ）
		{0,0,2,4,1,0,1,0},		//10 ゴブリン
		{2,1,2,5,2,9,3,1},		//11 疫病神（死亡時コストダウン）
	};

	public static string[] CardNameJp = {
		"兵士","弓兵","騎士","僧侶","魔術師","聖騎士","竜","魔女","修道士","吟遊詩人","ゴブリン","疫病神",
	};
	public static string[] CardNameEn = {
		"Soldier","Archer","Knight","Priest","Mage","Paladin","Dragon","Witch","Monk","Bard","Goblin","Plague",
	};

	/// <summary>
	/// Skill columns: 0 sub type, 1 target team, 2 type, 3 event, 4 chance in percent (the amount for
	/// the cost events), 5 effect and sound, 6 amount.
	/// </summary>
	public static int[,] SkillDatas = {
		{0,1,3,0,0,0,0},		//0 なし
		{0,0,0,1,100,1,1},		//1 召喚時：味方全員の攻撃力+1
		{1,1,0,4,100,2,2},		//2 召喚時：正面の敵に2ダメージ
		{0,1,1,13,30,3,1},		//3 攻撃時：敵全員の攻撃を1ターン遅らせる
		{0,1,1,2,30,1,1},		//4 攻撃時：敵全員の攻撃力-1
		{0,0,1,0,50,3,2},		//5 攻撃時：マスターのライフ+2
		{0,0,3,10,50,1,50},		//6 被ダメージ時：ダメージ50%カット
		{0,1,3,11,30,2,2},		//7 攻撃時：ダメージ2倍
		{0,0,2,3,100,3,3},		//8 死亡時：味方全員のライフ+3
		{0,1,3,12,2,0,0},		//9 死亡時：敵のコスト回復-2
		{0,0,3,14,2,0,0},		//10 死亡時：味方のコスト回復+2
	};

	//スキルの列
	public enum SKILL {
		SUBTYPE = 0,
		TARGET = 1,
		TYPE = 2,
		PARAM3 = 3,
		PARAM4 = 4,
		PARAM5 = 5,
		PARAM6 = 6,
	}

	//発動タイミング
	public enum SKILLTYPE {
		SUMMONER = 0,
		ATTACK = 1,
		DEAD = 2,
		NONE = 3,
	}

	//対象チーム
	public enum SKILLTEAM {
		FRIEND = 0,
		ENEMY = 1,
	}

	//対象の範囲（ALLは対象チーム全員、FIXED_ATTACKは攻撃対象のカード）
	public enum SKILLSUBTYPE {
		ALL = 0,
		FIXED_ATTACK = 1,
	}

	//スキルの効果
	public enum SKILLEVENT {
		MASTER_HEAL = 0,
		AT_UP = 1,
		AT_DOWN = 2,
		HEAL = 3,
		DAMAGE = 4,
		DAMAGE_GUARD = 10,
		RADOM_ATTACK1 = 11,
		COST_DOWN = 12,
		STUN = 13,
		COST_UP = 14,
	}

	//カードを対象にしない効果
	public enum CHECKTARGUET {
		NONE = 0,
	}

	//カードの列
	public enum ICON {
		ATTACK = 7,
	}
}
