using UnityEngine;

/// <summary>
/// Game view class
/// </summary>
public class GameView : MonoBehaviour
{
	/// <summary>
	/// GUI of final score Label
	/// </summary>
	public UILabel Score;
	/// <summary>
	/// GUI of end panel
	/// </summary>
	public GameObject EndPanel;

	/// <summary>
	/// Shows the end of the game.
	/// </summary>
	/// <param name="score">Final score.</param>
	public void EndGame(int score)
	{
		Score.text = System.Convert.ToString(score);
		EndPanel.SetActive(true);
	}
}
