/*
 * Keeps the trophy window object reachable through a static Instance that Awake sets, where the
 * most recently awakened controller replaces any earlier one.
 */
using UnityEngine;
namespace MelsaVo
{
    public class TrophiesWindowsController : MonoBehaviour
    {
        #region Fields
        private static TrophiesWindowsController instance;

        [SerializeField]
        private GameObject trophyWindow;
        #endregion Fields

        #region Properties
        public static TrophiesWindowsController Instance { get => instance; set => instance = value; }
        public GameObject TrophyWindow { get => trophyWindow; set => trophyWindow = value; }
        #endregion Properties

        #region Unity events
        void Awake()
        {
            Instance = this;
        }
        #endregion Unity events
    }
}
