// The "ENDING" scene: its music and a button back to Home.
using UnityEngine;
using static Build;

public static class EndingScene
{
	public static void Make()
	{
		GameObject camera = Build.Camera();
		Sound(camera);
		Label("EndingText", null, "Fin");
		OptionButton back = Add<OptionButton>("EndingBack");
		Button("Home", back.gameObject, back.GameEnd);
	}
}
