using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    /// <summary>
    /// One level of the grid: shows its lock or stars, and a tap loads its own level.
    /// </summary>
    public class LevelButton : MonoBehaviour
    {
        public int levelNumber = 1;
        public Text textLevelNumber;
        public GameObject lockImage;
        public GameObject[] stars;

        void Awake()
        {
            // Added from code, so each clone wires its own number.
            GetComponent<Button>().onClick.AddListener(() => FindObjectOfType<MenuManager>().btnLevel(levelNumber));
        }

        /// <summary>
        /// -1 shows the lock and makes the button not tappable; 0 to 3 show that many stars.
        /// </summary>
        public void SetStars(int n)
        {
            lockImage.SetActive(n == -1);
            GetComponent<Button>().interactable = n != -1;
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].SetActive(i < n);
            }
        }
    }
}
