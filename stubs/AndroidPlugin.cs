// Stand-in for the Android native plugin's types that GooglePlayClasses.cs and AndroidNativeEnums.cs
// use and that the first commit does not hold. No Google Play service is reached.
using System;
using System.IO;
using UnityEngine;

public class CEvent { }

public enum GP_GamesStatusCodes
{
	STATUS_OK = 0,
	STATUS_INTERNAL_ERROR = 1,
	STATUS_CLIENT_RECONNECT_REQUIRED = 2,
	STATUS_NETWORK_ERROR_STALE_DATA = 3,
}

public enum GP_ConnectionResultCode
{
	SUCCESS = 0,
	SERVICE_MISSING = 1,
	SERVICE_VERSION_UPDATE_REQUIRED = 2,
	SERVICE_DISABLED = 3,
	SIGN_IN_REQUIRED = 4,
}

/// <summary>A result whose status comes as the code's text.</summary>
public class GooglePlayResult
{
	public GP_GamesStatusCodes response;

	public GooglePlayResult(string code)
	{
		response = (GP_GamesStatusCodes)Convert.ToInt32(code);
	}
}

public class GP_Quest
{
	public string Id;
}

/// <summary>Reads the bytes at a file path or file: address and raises OnLoad with the texture (null when there is none).</summary>
public class WWWTextureLoader
{
	public event Action<Texture2D> OnLoad;

	public static WWWTextureLoader Create() { return new WWWTextureLoader(); }

	public void LoadTexture(string url)
	{
		string path = url != null && url.StartsWith("file:") ? new Uri(url).LocalPath : url;
		Texture2D tex = null;
		if (path != null && File.Exists(path))
		{
			tex = new Texture2D(2, 2);
			tex.LoadImage(File.ReadAllBytes(path));
		}
		if (OnLoad != null) OnLoad(tex);
	}
}
