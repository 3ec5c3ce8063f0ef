/*
 * Runs the on-screen dialog: chooses which DialogPage to open from the current profile's level and
 * per-dialog shown flags, displays each DialogStep, and advances on clicks or timers. The level
 * checks and EnablePage set CurrentPage and call the page's Initialize, and ShowStep renders a
 * step's background, emotion object, localized text, optional English voice and animation. Update
 * and the AutoClick coroutine both lead into NextStep, which closes the page when IncreaseStep
 * returns false. A null CurrentPage is the shared "no dialog open" state, and each page opened by
 * a level check is marked shown in the profile.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Events;
namespace MelsaVo
{
    public class DialogsController : MonoBehaviour
    {
        #region Fields
        /// <summary>
        /// Set to the most recent instance to run Awake.
        /// </summary>
        private static DialogsController instance;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private Image backgroundImage;

        [SerializeField]
        private TMP_Text dialogText;

        [SerializeField]
        private GameObject skipButtonObject;

        [SerializeField]
        private List<CharackterEmoji> characterEmoji;

        [Space]
        [SerializeField]
        private List<DialogPage> dialogPages;

        [HideInInspector]
        private DialogPage currentPage;

        [Space]
        [SerializeField]
        private UnityEvent closingDialogEvent;

        /// <summary>
        /// Gate read by Update. LockClick and UnLockClick set it back to true after their delay,
        /// and closing or skipping a page clears it.
        /// </summary>
        [Space]
        [SerializeField]
        private bool isClickAvailable;

        /// <summary>
        /// Taken from index 9 of the current animation's name; a step with the NULL animation keeps
        /// the previous character's ID.
        /// </summary>
        [Space]
        [SerializeField]
        private char currentCharacterID;

        /// <summary>
        /// Per-world backgrounds indexed by world number minus one, used by ShowStep for ids of 22
        /// and above.
        /// </summary>
        public Sprite[] _allBack;

        bool openDialog;

        [SerializeField] public AudioSource audio;

        #endregion Fields

        #region Properties
        public static DialogsController Instance { get => instance; set => instance = value; }
        public Animator Animator { get => animator; set => animator = value; }
        public Image BackgroundImage { get => backgroundImage; set => backgroundImage = value; }
        public TMP_Text DialogText { get => dialogText; set => dialogText = value; }
        public GameObject SkipButtonObject { get => skipButtonObject; set => skipButtonObject = value; }
        public List<CharackterEmoji> CharactersEmoji { get => characterEmoji; set => characterEmoji = value; }
        public List<DialogPage> DialogPages { get => dialogPages; set => dialogPages = value; }
        public DialogPage CurrentPage { get => currentPage; set => currentPage = value; }
        public UnityEvent ClosingDialogEvent { get => closingDialogEvent; set => closingDialogEvent = value; }
        public bool IsClickAvailable { get => isClickAvailable; set => isClickAvailable = value; }
        public char CurrentCharacterID { get => currentCharacterID; set => currentCharacterID = value; }
        #endregion Properties

        #region Unity events
        void Awake()
        {
            Instance = this;
        }
        #endregion Unity events

        #region Methods

        /// <summary>
        /// Returns true if any autoplay page whose LevelIdToAvailable equals levelId is already
        /// marked shown in the current profile.
        /// </summary>
        public bool DialogIsAchieved(int levelId)
        {
            for (int i = 0; i < DialogPages.Count; i++)
            {
                if (DialogPages[i].Autoplay)
                {
                    // If the profile lookup throws, that page is skipped and the scan goes on.
                    try
                    {
                        if (levelId == DialogPages[i].LevelIdToAvailable && ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(DialogPages[i].Id).Achieved)
                        {
                            return true;
                        }
                    }
                    catch { }
                }
            }
            return false;
        }
        /// <summary>
        /// Opens the first autoplay page that is tied to the exact current level, is not yet shown,
        /// and whose required level state holds. If no page opens, ClosingDialogEvent is fired
        /// instead.
        /// </summary>
        public void Initialize()
        {
            openDialog = false;
            for (int i = 0; i < DialogPages.Count; i++)
            {
                if (DialogPages[i].Autoplay)
                {
                    try
                    {
                        if (ProfilesController.Instance.CurrentProfile.GetCurrentLevel() == DialogPages[i].LevelIdToAvailable && !ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(DialogPages[i].Id).Achieved)
                        {
                            var tempLevelData = ProfilesController.Instance.CurrentProfile.GetLevelData(DialogPages[i].LevelIdToAvailable);
                            Debug.Log("tempLevelData " + tempLevelData.Id + " tempLevelData.IsAvailable " + tempLevelData.IsAvailable);
                            // The page's LevelToAvailableState must match the level's flag; for
                            // example, a Passed page opens only once the level IsPassed. If this
                            // check fails, the loop stops at this first matching page rather than
                            // trying later ones.
                            if ((DialogPages[i].LevelToAvailableState == LevelStates.Available && tempLevelData.IsAvailable) ||
                                (DialogPages[i].LevelToAvailableState == LevelStates.Passed && tempLevelData.IsPassed) ||
                                (DialogPages[i].LevelToAvailableState == LevelStates.Open && tempLevelData.IsOpen))
                            {

                                    // Returning here skips ClosingDialogEvent, because a page is
                                    // now open.
                                    openDialog = true;
                                    EnablePage(i);
                                    ProfilesController.Instance.CurrentProfile.SetDialogsShowedStateWithId(DialogPages[i].Id, true);
                                    return;
                            }
                            else break;
                        }
                    }
                    catch { }
                }
            }
            // Reached when no page opened, so listeners learn there is nothing to show.
            ClosingDialogEvent.Invoke();
        }
        /// <summary>
        /// Does nothing while a page is open. Otherwise it opens the first unseen autoplay page, in
        /// list order, whose level is at or below the current level, ignoring level state flags, so
        /// earlier missed pages are caught up. ClosingDialogEvent fires if none qualifies.
        /// </summary>
        public void InitializeWorld()
        {
            if (currentPage == null)
            {
                for (int i = 0; i < DialogPages.Count; i++)
                {
                    if (DialogPages[i].Autoplay && ProfilesController.Instance.CurrentProfile.GetCurrentLevel() >= DialogPages[i].LevelIdToAvailable)
                    {
                        try
                        {
                            if (!ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(DialogPages[i].Id).Achieved)
                            {
                                EnablePage(i);
                                ProfilesController.Instance.CurrentProfile.SetDialogsShowedStateWithId(DialogPages[i].Id, true);
                                return;
                            }
                        }
                        catch { }
                    }
                }

               
                ClosingDialogEvent.Invoke();
                
            }
           
        }
        /// <summary>
        /// Same selection as InitializeWorld. SkipDialog calls it after closing, so the next
        /// pending page opens at once.
        /// </summary>
        public void CheckDialog()
        {
            if (currentPage == null)
            {
                for (int i = 0; i < DialogPages.Count; i++)
                {
                    if (DialogPages[i].Autoplay && ProfilesController.Instance.CurrentProfile.GetCurrentLevel() >= DialogPages[i].LevelIdToAvailable)
                    {
                        try
                        {
                            if (!ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(DialogPages[i].Id).Achieved)
                            {
                                EnablePage(i);
                                ProfilesController.Instance.CurrentProfile.SetDialogsShowedStateWithId(DialogPages[i].Id, true);
                                return;
                            }
                        }
                        catch { }
                    }
                }
                ClosingDialogEvent.Invoke();
            }
        }
        /// <summary>
        /// Like Initialize, but it never fires ClosingDialogEvent and leaves openDialog as it was.
        /// It stops at the first unseen autoplay page for the exact current level, whether or not
        /// that page's state check let it open.
        /// </summary>
        public void OpenDialog()
        {
                for (int i = 0; i < DialogPages.Count; i++)
                {
                    if (DialogPages[i].Autoplay)
                    {
                        try
                        {
                            if (ProfilesController.Instance.CurrentProfile.GetCurrentLevel() == DialogPages[i].LevelIdToAvailable && !ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(DialogPages[i].Id).Achieved)
                            {
                                var tempLevelData = ProfilesController.Instance.CurrentProfile.GetLevelData(DialogPages[i].LevelIdToAvailable);
                                Debug.Log("tempLevelData " + tempLevelData.Id + " tempLevelData.IsAvailable " + tempLevelData.IsAvailable);
                                if ((DialogPages[i].LevelToAvailableState == LevelStates.Available && tempLevelData.IsAvailable) ||
                                    (DialogPages[i].LevelToAvailableState == LevelStates.Passed && tempLevelData.IsPassed) ||
                                    (DialogPages[i].LevelToAvailableState == LevelStates.Open && tempLevelData.IsOpen))
                                {

                                    EnablePage(i);
                                    ProfilesController.Instance.CurrentProfile.SetDialogsShowedStateWithId(DialogPages[i].Id, true);
                                }
                                break;
                            }
                        }
                        catch { }
                    }
                }
           
        }
        /// <summary>
        /// A released left click advances the dialog only while clicks are unlocked and the trophy
        /// window is hidden; any playing voice line is stopped first.
        /// </summary>
        void Update()
        {
            if (Input.GetMouseButtonUp(0) && IsClickAvailable && !TrophiesWindowsController.Instance.TrophyWindow.gameObject.activeSelf)
            {
                audio.Stop();
                NextStep();
            }
        }
        public bool DialogIsActive()
        {
            return CurrentPage != null;
        }
        /// <summary>
        /// Closes the open page at once: it cancels the timers, resets the animator, fires the
        /// page's end event and ClosingDialogEvent, and restores music volume.
        /// </summary>
        public void SkipDialog()
        {
            StopAllCoroutines();
            audio.Stop();
            Animator.Play("Dialogs Idle");
            IsClickAvailable = false;
            if (currentPage != null)
            {
                CurrentPage.EndDialogEvent.Invoke();             
            }
            CurrentPage = null;
            openDialog = false;
            BackgroundImage.gameObject.SetActive(false);
            AudioController.Instance.TrackVolume(1F);
            ClosingDialogEvent.Invoke();
            // Chains straight into the next pending page, if any.
            CheckDialog();
        }
        /// <summary>
        /// Exceptions are swallowed. An out-of-range index leaves CurrentPage unchanged, and the
        /// background is shown only if the page's Initialize returns normally.
        /// </summary>
        public void EnablePage(int value)
        {
            try
            {
                CurrentPage = DialogPages[value];
                CurrentPage.Initialize();
                BackgroundImage.gameObject.SetActive(true);
            }
            catch { }
        }
        /// <summary>
        /// Opens the first page whose Key matches. It leaves the profile's shown flags untouched,
        /// and an unknown key does nothing.
        /// </summary>
        public void EnablePage(string key)
        {
            for (int i = 0; i < DialogPages.Count; i++)
            {
                if (DialogPages[i].Key == key)
                {
                    CurrentPage = DialogPages[i];
                    CurrentPage.Initialize();
                    BackgroundImage.gameObject.SetActive(true);
                    return;
                }
            }
        }
        /// <summary>
        /// Applies one step to the UI. The id selects where the background comes from.
        /// </summary>
        public void ShowStep(DialogStep step, int id)
        {
            // Cancels the previous step's lock and auto-advance coroutines so they cannot act on
            // this step.
            StopAllCoroutines();
            StartCoroutine(LockClick(step.LockClickTime));
            if (!step.DisableAutoClick)
            {
                StartCoroutine(AutoClick(step.AutoClickTime));
            }
            // Ids below 22 use the step's own sprite. From 22 on, the sprite comes from _allBack
            // by world; for example, level 85 is world 3, which uses _allBack[2].
            if (id < 22)
                BackgroundImage.sprite = step.StepBackgroundSprite;
            else
                BackgroundImage.sprite = _allBack[GetWorldByLevel(ProfilesController.Instance.CurrentProfile.GetCurrentLevel()) - 1];
            BackgroundImage.color = step.StepColor;
            SkipButtonObject.SetActive(step.AvailableSkipButton);
            SetEmoji(step);
            if (step.TextKey != "")
            {
                DialogText.text = Localizator.GetText(step.TextKey);
                // Voice plays only with voice enabled and the language "en"; music is turned down
                // to 0.09 while it plays.
                if (Game.Instance.voice && Game.Instance.Language == "en")
                {
                    AudioController.Instance.TrackVolume(0.09F);
                    // Uses the profile's sound volume when a profile with a non-empty name exists,
                    // otherwise 0.5.
                    audio.volume = ProfilesController.Instance.CurrentProfile != null && ProfilesController.Instance.CurrentProfile.ProfileData.Name != string.Empty ? ProfilesController.Instance.CurrentProfile.ProfileData.SoundVolumeValue : 0.5f;
                    audio.clip = Resources.Load<AudioClip>("Voice/" + step.TextKey);
                    // Playback starts 0.6 seconds later through Invoke.
                    Invoke("PlayAudio", 0.6f);
                }
            }
            // With NULL, the animator keeps playing whatever state it is in.
            if (step.Animation != DialogAnimations.NULL)
            {
                Animator.Play(step.Animation.ToString());
            }
        }

        void PlayAudio()
        {
            audio.Play();
        }
        /// <summary>
        /// Forty levels per world, counted from 1. Levels 1 to 40 give 1 and 81 gives 3; because
        /// integer division truncates toward zero, level 0 also gives 1.
        /// </summary>
        public int GetWorldByLevel(int level)
        {
            int lvlCount = 40;
            Debug.Log("OPEN WORLD: " + ((level - 1) / lvlCount + 1));
            return (level - 1) / lvlCount + 1;
        }
        /// <summary>
        /// Picks the character from the animation name, then shows only that character's emotion
        /// object matching step.Emoji.
        /// </summary>
        void SetEmoji(DialogStep step)
        {
            if (step.Animation != DialogAnimations.NULL)
                CurrentCharacterID = step.Animation.ToString()[9];

            for (int i = 0; i < CharactersEmoji.Count; i++)
            {
                if (CharactersEmoji[i].CharacterID == CurrentCharacterID)
                {
                    for (int j = 0; j < CharactersEmoji[i].CharacterEmotions.Count; j++)
                    {
                        if (step.Emoji == CharactersEmoji[i].CharacterEmotions[j].EmojiIndex)
                            CharactersEmoji[i].CharacterEmotions[j].CharacterEmotions.SetActive(true);
                        else
                            CharactersEmoji[i].CharacterEmotions[j].CharacterEmotions.SetActive(false);
                    }
                    // Only the first entry with this character ID is updated.
                    break;
                }
            }
        }
        /// <summary>
        /// Ignored while no page is open or any game window is active. When IncreaseStep returns
        /// false, the page is closed, its end event fires, and music volume returns to full.
        /// </summary>
        public void NextStep()
        {
            if (CurrentPage != null && !Game.Instance.AnyWindowActive)
            {
                if (!CurrentPage.IncreaseStep())
                {
                    StopAllCoroutines();
                    IsClickAvailable = false;
                    BackgroundImage.gameObject.SetActive(false);
                    if (CurrentPage != null)
                    {
                        CurrentPage.EndDialogEvent.Invoke();                    
                    }
                    CurrentPage = null;
                    ClosingDialogEvent.Invoke();
                    AudioController.Instance.TrackVolume(1F);
                }
            }
        }
        /// <summary>
        /// Delegates to the page; nothing happens while no page is open.
        /// </summary>
        public void PreviousStep()
        {
            if (CurrentPage != null)
            {
                CurrentPage.DecreaseStep();
            }
        }
        /// <summary>
        /// Re-enables clicks after 0.15 seconds. A later ShowStep or close cancels this through
        /// StopAllCoroutines.
        /// </summary>
        public void UnLockClick()
        {
            StartCoroutine(UnLockClick(0.15F));
        }
        private IEnumerator UnLockClick(float time)
        {
            yield return new WaitForSeconds(time);
            IsClickAvailable = true;
        }
        /// <summary>
        /// Clicks stay blocked for the step's whole-second lock time.
        /// </summary>
        private IEnumerator LockClick(int time)
        {
            IsClickAvailable = false;
            yield return new WaitForSeconds(time);
            IsClickAvailable = true;
        }
        /// <summary>
        /// For example, with an auto-click time of 3, a 5 s clip and playback at 3 s, this waits 3
        /// s, then 5 − 3 + 0.5 = 2.5 s more, then calls NextStep.
        /// </summary>
        private IEnumerator AutoClick(int time)
        {
            yield return new WaitForSeconds(time);
            if (audio.isPlaying) {
                yield return new WaitForSeconds(audio.clip.length - audio.time + 0.5F);
            }
            NextStep();
        }

        #endregion Methods
    }
}
