/*
 * Owns the current Profile, a fresh default one made along with the component. Awake publishes the
 * controller as Instance so other scripts reach the profile through
 * ProfilesController.Instance.CurrentProfile; before Awake, Instance is null.
 */
using UnityEngine;
namespace MelsaVo
{
    public class ProfilesController : MonoBehaviour
    {
        #region Fields
        private static ProfilesController instance;

        [SerializeField]
        private Profile currentProfile = new Profile();
        #endregion Fields

        #region Properties
        public static ProfilesController Instance { get => instance; set => instance = value; }
        public Profile CurrentProfile { get => currentProfile; set => currentProfile = value; }
        #endregion Properties

        #region Unity events
        void Awake()
        {
            Instance = this;
        }
        #endregion Unity events
    }
}
