/*
 * Defines the serialized save data. LevelData describes one level, DialogShowedState one dialog
 * id, and ProfileData holds both lists along with the sound volume, trophy counts and world
 * animation marks. Profile wraps one ProfileData and answers lookups by level id, dialog id, world
 * or trophy type. Level lookups rely on ProfileData keeping level id n at list index n - 1.
 */
using UnityEngine;
using System.Collections.Generic;
namespace MelsaVo
{
    [System.Serializable]
    public class LevelData
    {
        #region Fields
        [SerializeField]
        private int id;

        [SerializeField]
        private bool isOpen;

        [SerializeField]
        private bool isAvailable;

        [SerializeField]
        private bool isPassed;

        [SerializeField]
        private int starsCount;
        #endregion Fields

        #region Properties
        public int Id { get => id; set => id = value; }
        public bool IsOpen { get => isOpen; set => isOpen = value; }
        public bool IsAvailable { get => isAvailable; set => isAvailable = value; }
        public bool IsPassed { get => isPassed; set => isPassed = value; }
        public int StarsCount { get => starsCount; set => starsCount = value; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Only the id is set, so a new level is closed, unavailable and unpassed, with zero stars.
        /// </summary>
        public LevelData(int id)
        {
            Id = id;
        }
        #endregion Constructors
    }
    [System.Serializable]
    public class DialogShowedState
    {
        #region Fields
        [SerializeField]
        private int id;

        [SerializeField]
        private bool achieved;
        #endregion Fields

        #region Properties
        public int Id { get => id; set => id = value; }
        public bool Achieved { get => achieved; set => achieved = value; }
        #endregion Properties

        #region Constructors
        public DialogShowedState(int id, bool achieved)
        {
            Id = id;
            Achieved = achieved;
        }
        #endregion Constructors
    }
    [System.Serializable]
    public class ProfileData
    {
        #region Fields
        [SerializeField]
        private string name = string.Empty;

        [SerializeField]
        private float soundVolumeValue = 1F;

        [SerializeField]
        private List<LevelData> levels = new List<LevelData>();

        [SerializeField]
        private List<DialogShowedState> dialogsShowed = new List<DialogShowedState>();

        /// <summary>
        /// Holds one counter per TrophiesTypes value below EnumCount, indexed by that value cast to
        /// int.
        /// </summary>
        [SerializeField]
        private int[] trophiesQuantity = new int[(int)TrophiesTypes.EnumCount];

        [SerializeField]
        private List<int> worldsAnim = new List<int>();
        #endregion Fields

        #region Properties
        public string Name { get => name; set => name = value; }
        public float SoundVolumeValue { get => soundVolumeValue; set => soundVolumeValue = value; }
        public List<LevelData> Levels { get => levels; set => levels = value; }
        public List<DialogShowedState> DialogsShowed { get => dialogsShowed; set => dialogsShowed = value; }
        public int[] TrophiesQuantity { get => trophiesQuantity; set => trophiesQuantity = value; }
        public List<int> WorldsAnim { get => worldsAnim; set => worldsAnim = value; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Builds levels with ids 1 to 200 in order, so index i - 1 holds id i. Only level 1 starts
        /// open and available.
        /// </summary>
        public ProfileData()
        {
            for (int i = 1; i <= 200; i++)
            {
                Levels.Add(new LevelData(i));
            }
            Levels[0].IsOpen = true;
            Levels[0].IsAvailable = true;
        }
        #endregion Constructors
    }
    [System.Serializable]
    public class Profile
    {
        #region Fields
        [SerializeField]
        private ProfileData profileData = new ProfileData();
        #endregion Fields

        #region Properties
        public ProfileData ProfileData { get => profileData; set => profileData = value; }
        #endregion Properties

        #region Methods
        public LevelData GetLevelData(int id)
        {
            // Valid ids are 1 to 200; any other id throws ArgumentOutOfRangeException.
            return ProfileData.Levels[id - 1];
        }
        public int GetCurrentLevel()
        {
            // Returns the id of the last available level in list order: 1 for a new profile, 4
            // after PassLevels(3). If no level is available, FindLast returns null and this
            // throws.
            return ProfileData.Levels.FindLast(x => x.IsAvailable).Id;
        }
        public int GetMaximumOpenLevel()
        {
            return ProfileData.Levels.FindLast(x => x.IsOpen).Id;
        }
        public DialogShowedState GetDialogsShowedStateWithId(int id)
        {
            // An id that is not stored yields a new unachieved state that is not added to the
            // list, so changing it saves nothing.
            return ProfileData.DialogsShowed.Find(x => x.Id == id) ?? new DialogShowedState(id, false);
        }
        public void SetDialogsShowedStateWithId(int id, bool achieved)
        {
            // Removing first keeps at most one entry per id, and the new entry goes to the end.
            ProfileData.DialogsShowed.RemoveAll(x => x.Id == id);
            ProfileData.DialogsShowed.Add(new DialogShowedState(id, achieved));
        }
        public bool GetWorldAnim(int world)
        {
            return ProfileData.WorldsAnim.Contains(world);
        }
        public void SetWorldAnim(int world)
        {
            // Adds without checking, so a world can appear more than once; GetWorldAnim still only
            // tests presence.
            ProfileData.WorldsAnim.Add(world);
        }
        public void IncreaseTrophyQuanity(TrophiesTypes type, int count)
        {
            // EnumCount itself indexes past the array's end.
            ProfileData.TrophiesQuantity[(int)type] += count;
        }
        #endregion Methods
    }
}
