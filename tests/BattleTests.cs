/*
 * These tests drive the battle scene the way a player would. Each one starts from a save past the
 * opening, loads Battle, and then either plays whole turns with taps, presses and waits, or
 * empties the field and places cards by hand with Play.Put, firing attacks directly through
 * Play.Attack. The checks read the static GlobalParam state and read labels by object name. Tests
 * that raise a chance in the static CardData.SkillDatas table put the old value back in finally,
 * because later tests read the same table.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	[Fact]
	public void SetUpLoadsBothSidesShowsTheBannerAndStartsTheGame()
	{
		Play.Start(Play.Seen);
		// LoadLevel only records the pending level, so the wait below is what lets the scene
		// switch at the end of the frame.
		Application.LoadLevel("Battle");
		Play.Do("wait 0.1");
		Assert.Equal(GlobalParam.STEP.GAMESTANDBY, GlobalParam.nowStep);
		// At setup both sides are expected to start with 4 cost, the player with 20 life and the
		// enemy with 10.
		Assert.Equal(new[] { "4", "4", "20", "10" }, new[] { "PlayerCost", "EnemyCost", "PlayerLife", "EnemyLife" }.Select(Play.Text));
		Assert.Equal("开始", Play.Text("StartText"));
		Assert.Contains("Hide", NendAdBanner.log);
		Play.Find("UIPanel").transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Play.Do("wait 3");
		Assert.Equal(GlobalParam.STEP.GAME, GlobalParam.nowStep);
		Assert.Equal("Turn 1", Play.Text("TrunText"));
		Assert.Equal(1f, Play.Find("TrunText").transform.localScale.x);
		Play.Do("wait 2");
		Assert.True("Next".Shown());
	}

	[Fact]
	public void TurnPlacesBothSidesCardsActsAndRefillsCost()
	{
		Play.Battle(0);
		// During setup the enemy places three cards and spends all of its 4 cost, which is why its
		// label reads 0.
		Assert.Equal(3, GlobalParam.EnemyCardPos.Count(c => c != null));
		Assert.Equal("0", Play.Text("EnemyCost"));
		Play.Do("tap ChooseCard#1", "tap PlayerSlot0");
		Assert.Equal(0, GlobalParam.PlayerCardPos[0].GetComponent<CardView>().cardID);
		// Placing card 0 takes the player from 4 to 2 cost.
		Assert.Equal(2, GlobalParam.PlayerNowCost);
		Play.Do("tap ChooseCard#2", "tap PlayerSlot1");
		Assert.Null(GlobalParam.PlayerCardPos[1]);
		Play.Do("press Next", "wait 2");
		// The refill gives 5 to each side: the player goes from 2 to 7 and the enemy from 0 to 5.
		Assert.Equal(7, GlobalParam.PlayerNowCost);
		Assert.Equal(5, GlobalParam.EnemyNowCost);
		// The first label under a placed card is named AT and shows 2 for card 0, which is the
		// damage used in the tests below.
		Assert.Equal("AT", GlobalParam.PlayerCardPos[0].GetComponentsInChildren<UILabel>()[0].name);
		Assert.Equal("2", GlobalParam.PlayerCardPos[0].GetComponentsInChildren<UILabel>()[0].text);
		Play.Do("wait 2");
		Assert.Equal(2, GlobalParam.trunNum);
		Play.Do("press Next", "wait 6");
		Assert.Equal(2, GlobalParam.EnemyCardPos[0].GetComponent<ActiveCardController>().nowLife);
	}

	[Fact]
	public void CardAttacksInColumnOrderAndHitsTheMasterOnAnEmptyField()
	{
		Play.Battle(0);
		Play.ClearField();
		ActiveCardController soldier = Play.Put("Player", 0, 0);
		ActiveCardController front = Play.Put("Enemy", 1, 0);
		ActiveCardController back = Play.Put("Enemy", 3, 1);
		// Attack zeroes nowAttackTime and clears the summon flag before it sends AttackCheck, so
		// the card acts at once.
		Play.Attack(soldier);
		Assert.Equal(new[] { 5, 1 }, new[] { front.nowLife, back.nowLife });
		// After the attack the card's wait is set back to 1.
		Assert.Equal(1, soldier.nowAttackTime);
		Play.ClearField();
		Play.Attack(Play.Put("Player", 0, 0));
		// With no defenders the hit goes to the enemy master, taking its life from 10 to 8, which
		// is card 0's AT of 2.
		Assert.Equal(8, GlobalParam.EnemyNowLife);
	}

	[Fact]
	public void GuardCutsDamageAndCriticalDoublesIt()
	{
		Play.Battle(0);
		Play.ClearField();
		int guard = CardData.SkillDatas[6, 4], critical = CardData.SkillDatas[7, 4];
		// Both chances are raised to 100, which the expectations below treat as a sure trigger.
		CardData.SkillDatas[6, 4] = CardData.SkillDatas[7, 4] = 100;
		try
		{
			ActiveCardController knight = Play.Put("Enemy", 0, 2);
			ActiveCardController soldier = Play.Put("Player", 0, 0);
			soldier.nowAT = 4;
			Play.Attack(soldier);
			Assert.Equal(5, knight.nowLife);
			Assert.Equal("Knight : DAMAGE_GUARD", Play.Text("SkillText"));
			Play.ClearField();
			ActiveCardController target = Play.Put("Enemy", 0, 0);
			Play.Attack(Play.Put("Player", 3, 1));
			Assert.Equal(1, target.nowLife);
			Assert.Equal("Clitical", Play.Find("SkillLabel").GetComponent<UILabel>().text);
		}
		finally { CardData.SkillDatas[6, 4] = guard; CardData.SkillDatas[7, 4] = critical; }
	}

	[Fact]
	public void StunDelaysEveryEnemyCardInsteadOfDamage()
	{
		Play.Battle(0);
		Play.ClearField();
		int chance = CardData.SkillDatas[3, 4];
		CardData.SkillDatas[3, 4] = 100;
		try
		{
			ActiveCardController a = Play.Put("Enemy", 0, 0), b = Play.Put("Enemy", 4, 9);
			Play.Attack(Play.Put("Player", 3, 7));
			// The two enemy cards sit in different slots and both are delayed to 2, so the stun
			// reaches every enemy card rather than one column.
			Assert.Equal(new[] { 2, 2 }, new[] { a.nowAttackTime, b.nowAttackTime });
			Assert.Equal(new[] { 5, 4 }, new[] { a.nowLife, b.nowLife });
			Assert.Equal("Witch : STUN", Play.Text("SkillText"));
		}
		finally { CardData.SkillDatas[3, 4] = chance; }
	}

	[Fact]
	public void DeathRefundsCostUpToMaxDamagesTheSummonerAndFreesTheSlot()
	{
		Play.Battle(0);
		Play.ClearField();
		ActiveCardController mage = Play.Put("Enemy", 3, 4);
		// Setting the mage's life to 2 lets the soldier's 2 damage kill it in one hit.
		mage.nowLife = 2;
		// Cost is set one below the maximum so that the refund can be seen stopping at the
		// maximum.
		GlobalParam.EnemyNowCost = GlobalParam.EnemyMaxCost - 1;
		Play.Attack(Play.Put("Player", 0, 0));
		Assert.False(mage.ActiveOnFlg);
		Assert.Equal(GlobalParam.EnemyMaxCost, GlobalParam.EnemyNowCost);
		Play.Do("wait 0.6");
		// By 0.6 s after the kill, enemy life has gone from 10 to 6, while the dead card still
		// holds slot 3 until somewhere between 0.6 s and 1.4 s.
		Assert.Equal(6, GlobalParam.EnemyNowLife);
		Assert.NotNull(GlobalParam.EnemyCardPos[3]);
		Play.Do("wait 0.8");
		Assert.True(GlobalParam.EnemyCardPos[3] == null);
	}

	[Fact]
	public void SummonSkillActsBeforeTheCardsItStrengthens()
	{
		Play.Battle(0);
		Play.ClearField();
		ActiveCardController soldier = Play.Put("Player", 0, 0);
		soldier.CardOpenFlg = true;
		ActiveCardController paladin = Play.Put("Player", 1, 5);
		Assert.True(paladin.SamonSkillFlg);
		Play.Do("press Next", "wait 4");
		Assert.Equal(3, soldier.nowAT);
		// The master's loss of 10 to 7 matches one hit at the raised AT of 3, where card 0
		// normally has 2.
		Assert.Equal(7, GlobalParam.EnemyNowLife);
		Assert.False(paladin.SamonSkillFlg);
	}

	[Fact]
	public void CostRefillRaisesADebtToZeroAndCapsAtMax()
	{
		Play.Battle(0);
		Play.ClearField();
		// A debt is first raised to 0 and the refill of 5 is then added, so -3 becomes 5; the
		// enemy's 7 plus 5 is capped at EnemyMaxCost.
		GlobalParam.PlayerNowCost = -3;
		GlobalParam.EnemyNowCost = 7;
		Play.Do("press Next", "wait 2");
		Assert.Equal("5", Play.Text("PlayerCost"));
		Assert.Equal(GlobalParam.EnemyMaxCost, GlobalParam.EnemyNowCost);
	}

	[Fact]
	public void LifeBarEasesToZeroAndEndsTheGame()
	{
		Play.Battle(0);
		Play.ClearField();
		GlobalParam.EnemyNowLife = 2;
		Play.Find("UIPanel").transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Play.Attack(Play.Put("Player", 0, 0));
		Play.Do("wait 0.5");
		float bar = Play.Find("EnemyLifeBar").GetComponent<UISlider>().value;
		// Half a second after the killing blow the bar is still easing, partway between 1 and 0.
		Assert.InRange(bar, 0.01f, 0.99f);
		Assert.Equal("0", Play.Text("EnemyLife"));
		Play.Do("wait 1.5");
		Assert.Equal(GlobalParam.STEP.GAMEEND, GlobalParam.nowStep);
		Assert.Equal("结束", Play.Text("EndText"));
		Assert.Equal(1f, Play.Find("EndText").transform.localScale.x);
		Assert.False("ResultBoard".Shown());
		// The result board and the ad banner appear only after a further 2.5 s.
		Play.Do("wait 2.5");
		Assert.True("ResultBoard".Shown());
		Assert.Contains("Show", NendAdBanner.log);
	}
}
