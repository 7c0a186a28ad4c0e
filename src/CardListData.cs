/// <summary>
/// One owned card in the collection: its ID and how many are owned, with the list's sorts.
/// </summary>
public class CardListData
{
	public int CARDID;
	public int HAVENUM;

	public CardListData(int cardID, int haveNum)
	{
		this.CARDID = cardID;
		this.HAVENUM = haveNum;
	}

	/// <summary>
	/// Compares a value of the cards, nulls after everything else; desc puts the higher value first.
	/// </summary>
	static int CompareBy(CardListData a, CardListData b, System.Func<int, int> value, bool desc)
	{
		if (a == null)
		{
			if (b == null){return 0;}
			else{return 1;}
		}
		if (b == null){return -1;}

		int result = value(a.CARDID).CompareTo(value(b.CARDID));
		return desc ? -result : result;
	}

	public static int CompareCARDIDDesc(CardListData a, CardListData b){ return CompareBy(a, b, id => id, true); }
	public static int CompareATDesc(CardListData a, CardListData b){ return CompareBy(a, b, id => CardData.CardDatas[id, 2], true); }
	public static int CompareLifeDesc(CardListData a, CardListData b){ return CompareBy(a, b, id => CardData.CardDatas[id, 3], true); }
	public static int CompareCostDesc(CardListData a, CardListData b){ return CompareBy(a, b, id => CardData.CardDatas[id, 6], true); }
	public static int CompareSpeedAsc(CardListData a, CardListData b){ return CompareBy(a, b, id => CardData.CardDatas[id, 4], false); }
	public static int CompareRearityDesc(CardListData a, CardListData b){ return CompareBy(a, b, id => CardData.CardDatas[id, 0], true); }
}
