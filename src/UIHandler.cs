using UnityEngine;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour
{
	public Text goldText;
	public Text leaderboardText;
	public Animator goldAnimator;

	public void UpdateGold()
	{
		goldText.text = string.Empty + (int)GameMaster.instance.dataManager.data.player.gold;
	}
}
