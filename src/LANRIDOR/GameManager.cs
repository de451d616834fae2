using UnityEngine;

namespace LANRIDOR
{
    public class GameManager : MonoBehaviour
    {
        static GameManager instance;
        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<GameManager>();
                }
                return instance;
            }
        }

        public GameObject losePanel;
        bool gameOver;

        /// <summary>
        /// The game is over by water once: the death is counted, the lose panel shows and the
        /// win/lose ad is asked for.
        /// </summary>
        public void DieCauseOfWater()
        {
            if (gameOver)
            {
                return;
            }
            gameOver = true;
            Player.Instance.GetAbility<NameAbility>().Died();
            losePanel.SetActive(true);
            AdsControl.Instance.CountWinLose();
        }
    }
}
