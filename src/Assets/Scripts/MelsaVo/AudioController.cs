/*
 * Keeps the scene's music AudioSource reachable through a static Instance set in Awake, where the
 * latest awakened copy wins. TrackVolume writes straight to that source's volume, so Track must be
 * assigned first.
 */
using UnityEngine;
namespace MelsaVo
{
    public class AudioController : MonoBehaviour
    {
        #region Fields
        private static AudioController instance;

        [SerializeField]
        private AudioSource track;
        #endregion Fields

        #region Properties
        public static AudioController Instance { get => instance; set => instance = value; }
        public AudioSource Track { get => track; set => track = value; }
        #endregion Properties

        #region Unity events
        void Awake()
        {
            Instance = this;
        }
        #endregion Unity events

        #region Methods
        public void TrackVolume(float value)
        {
            Track.volume = value;
        }
        #endregion Methods
    }
}
