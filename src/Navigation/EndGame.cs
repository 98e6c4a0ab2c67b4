/*
 * Finds the GameView in the scene and hands it the final score.
 */
using UnityEngine;

namespace Navigation
{
    public class EndGame
    {
        public static void Call(int score)
        {
            GameView view = Object.FindObjectOfType(typeof(GameView)) as GameView;
            view.EndGame(score);
        }
    }
}
