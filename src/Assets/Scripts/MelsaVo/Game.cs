/*
 * Holds game-wide settings (the language and a voice flag) and a list of windows, with a static
 * Instance that Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;
namespace MelsaVo
{
    public class Game : MonoBehaviour
    {
        #region Fields
        private static Game instance;

        public bool voice;

        [SerializeField]
        private string language = "en";

        [Space]
        [SerializeField]
        private List<GameObject> windows;
        #endregion Fields

        #region Properties
        public static Game Instance { get => instance; set => instance = value; }
        public string Language { get => language; set => language = value; }
        public List<GameObject> Windows { get => windows; set => windows = value; }
        /// <summary>
        /// True when at least one listed window is itself active; an empty list gives false.
        /// </summary>
        public bool AnyWindowActive { get => Windows.Exists(x => x.activeSelf); }
        #endregion Properties

        #region Unity events
        void Awake()
        {
            Instance = this;
        }
        #endregion Unity events
    }
}
