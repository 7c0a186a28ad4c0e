/*
 * These tests check how saved keys become game data. GetState.GetDeckData fills UseCardCount and
 * PlayerDecks, GetCardData builds the owned-card list, and the CardListData comparers sort that
 * list. The saves include FarstDack so that the starter deck is not seeded over the counts under
 * test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void UseCardCountMarksCardsWhoseCopiesAreAllInTheDeck()
	{
		Play.Start("FarstDack\tS\ttrue", "CardID0\tI\t1", "CardID1\tI\t2", "CardID11\tI\t1");
		GetState.GetDeckData();
		// Each row holds a card ID, the number owned and a mark. Card 0 has 1 copy and that copy
		// is in the starter deck, so it gets -1. Card 1 has 2 copies with only one in the deck,
		// and card 11 is not in the deck, so both get 1.
		Assert.Equal(new[] { 0, 1, -1 }, new[] { 0, 1, 2 }.Select(c => GlobalParam.UseCardCount[0, c]));
		Assert.Equal(new[] { 1, 2, 1 }, new[] { 0, 1, 2 }.Select(c => GlobalParam.UseCardCount[1, c]));
		Assert.Equal(new[] { 11, 1, 1 }, new[] { 0, 1, 2 }.Select(c => GlobalParam.UseCardCount[11, c]));
	}

	[Fact]
	public void SavedDeckSlotsReplaceTheStarterDeck()
	{
		Play.Start("DeckCard3\tI\t11");
		GetState.GetDeckData();
		// A saved DeckCard3 replaces only slot 3, turning the starter card 3 into 11.
		Assert.Equal(new[] { 0, 1, 2, 11, 4, 5, 6, 7, 8, 9 }, GlobalParam.PlayerDecks);
	}

	[Fact]
	public void CardListHoldsOwnedCardsWithTheirCounts()
	{
		Play.Start("FarstDack\tS\ttrue", "CardID2\tI\t3", "CardID5\tI\t0", "CardID7\tI\t1");
		GetCardData data = new GameObject().AddComponent<GetCardData>();
		data.GetCardList();
		// A card saved with a count of 0 is left out of the list.
		Assert.Equal(new[] { "2x3", "7x1" }, data.cardDataList.Select(c => c.CARDID + "x" + c.HAVENUM));
	}

	[Fact]
	public void CardListSortsOrderByTheirColumn()
	{
		// Every card ID gets one entry with one copy, so only the comparers decide the order.
		var list = Enumerable.Range(0, CardData.CardDatas.GetLength(0)).Select(id => new CardListData(id, 1)).ToList();
		System.Action<System.Comparison<CardListData>, System.Func<int, int>, int> check = (compare, value, sign) =>
		{
			list.Sort(compare);
			// The sign flips the check, so that with -1 each value must be no greater than the
			// next one, as an ascending sort requires.
			for (int i = 1; i < list.Count; i++) Assert.True(sign * (value(list[i - 1].CARDID) - value(list[i].CARDID)) >= 0);
		};
		check(CardListData.CompareCARDIDDesc, id => id, 1);
		check(CardListData.CompareATDesc, id => CardData.CardDatas[id, 2], 1);
		check(CardListData.CompareLifeDesc, id => CardData.CardDatas[id, 3], 1);
		check(CardListData.CompareCostDesc, id => CardData.CardDatas[id, 6], 1);
		check(CardListData.CompareSpeedAsc, id => CardData.CardDatas[id, 4], -1);
		check(CardListData.CompareRearityDesc, id => CardData.CardDatas[id, 0], 1);
		// A null entry compares as greater, so it sorts after real cards.
		Assert.Equal(1, CardListData.CompareATDesc(null, list[0]));
	}
}
