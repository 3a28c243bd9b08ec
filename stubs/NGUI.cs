// Stand-in for NGUI, the game's UI kit: its widgets only hold what the game sets on them.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public int width;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIPanel : MonoBehaviour {}

public static class NGUITools
{
	public static void SetActive (GameObject go, bool state)
	{
		go.SetActive (state);
	}
}
