/*
 * Holds data returned by Google Play services: room and connection outcomes, events whose icon
 * loads on request, and game and quest results built from a code string.
 */
using UnityEngine;

public class GP_RTM_Invite {
    public string id;
}

public class GP_RTM_Result {
	public GP_GamesStatusCodes _status;
	public string _roomId;

	public GP_RTM_Result(string r_status,string r_roomId)
	{
		// The status arrives as text and is parsed to an int before the enum cast, so a
		// non-numeric string throws FormatException, while null gives 0.
		_status = (GP_GamesStatusCodes)System.Convert.ToInt32(r_status);
		_roomId = r_roomId;
	}

	public GP_GamesStatusCodes status {
		get {
			return _status;
		}
	}

	public string roomId {
		get {
			return _roomId;
		}
	}
}

public class GooglePlayConnectionResult {
	public GP_ConnectionResultCode code;
	public bool HasResolution;

	public bool IsSuccess {
		get {
			if(code == GP_ConnectionResultCode.SUCCESS) {
				return true;
			} else {
				return false;
			}
		}
	}
}

public class GP_Event {

	public string Id;
	public string Description;
	public string IconImageUrl;
	public string FormattedValue;
	public long Value;

	private Texture2D _icon = null;

	public void LoadIcon() {
		// Returns once a texture has been stored; until the load finishes, icon stays null.
		if(icon != null) {
			return;
		}

		WWWTextureLoader loader = WWWTextureLoader.Create();
		// The handler is attached before loading starts, so the finished texture is stored in
		// _icon.
		loader.OnLoad += OnTextureLoaded;
		loader.LoadTexture(IconImageUrl);
	}
	public Texture2D icon {
		get {
			return _icon;
		}
	}

	private void OnTextureLoaded(Texture2D tex) {
		_icon = tex;
	}
	
	
}

public class GP_GamesResult : GooglePlayResult {
	
	public string leaderboardId = string.Empty;
	public string achievementId = string.Empty;
	
	public GP_GamesResult(string code) : base(code)
	{
	}
	
}

public class GP_QuestResult : GooglePlayResult {
	
	public GP_Quest quest = null;
	public string questId = string.Empty;
	public string reward = string.Empty;

	public GP_QuestResult(string code) : base(code)
	{
	}

	public GP_Quest GetQuest() {
		return quest;
	}
	
}
