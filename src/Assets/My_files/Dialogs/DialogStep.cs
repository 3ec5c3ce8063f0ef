/*
 * Serializable data for dialog steps and for each character's emotion objects, edited in the Unity
 * inspector and read by DialogsController. A CharackterEmoji groups EmojiElements under a one-char
 * character ID. DialogsController matches that ID, and each element's EmojiType, against the step
 * being shown to switch emotion objects on or off. A DialogStep holds what one step displays and
 * how its clicks are timed.
 */
using UnityEngine;
using System.Collections.Generic;
namespace MelsaVo
{
    /// <summary>
    /// Links a one-char character ID to that character's emotion objects. DialogsController picks
    /// the entry whose ID equals the char at index 9 of the current animation's enum name.
    /// </summary>
    [System.Serializable]
    public class CharackterEmoji
    {
        #region Fields
        [SerializeField]
        private char characterID;

        [SerializeField]
        private List<EmojiElement> characterEmotions;
        #endregion Fields

        #region Properties
        public char CharacterID { get => characterID; set => characterID = value; }
        public List<EmojiElement> CharacterEmotions { get => characterEmotions; set => characterEmotions = value; }
        #endregion Properties

        #region Unity events

        #endregion Unity events

        #region Methods

        #endregion Methods
    }
    /// <summary>
    /// Pairs one emotion type, exposed as EmojiIndex, with the GameObject that shows it. Within the
    /// active character's list, the element whose type equals the step's Emoji is activated and
    /// every other element is deactivated.
    /// </summary>
    [System.Serializable]
    public class EmojiElement
    {
        #region Fields
        [SerializeField]
        private EmojiType emojiType;

        [SerializeField]     
        private GameObject characterEmotions;
        #endregion Fields

        #region Properties
        public EmojiType EmojiIndex { get => emojiType; set => emojiType = value; }     
        public GameObject CharacterEmotions { get => characterEmotions; set => characterEmotions = value; }
        #endregion Properties

        #region Unity events

        #endregion Unity events

        #region Methods

        #endregion Methods
    }
    /// <summary>
    /// One step of a dialog page: background, animation, emotion, text key, click timing and
    /// skip-button visibility.
    /// </summary>
    [System.Serializable]
    public class DialogStep 
    {
        #region Fields
        [Space]
        [SerializeField]
        private Sprite stepBackgroundSprite;

        [SerializeField]
        private Color stepColor;

        [Space]
        [SerializeField]
        private DialogAnimations animation;

        /// <summary>
        /// Compared with each EmojiElement.EmojiIndex of the current character to choose the
        /// visible emotion object.
        /// </summary>
        [Space]
        [SerializeField]
        private EmojiType emoji;

        /// <summary>
        /// Localization key for the step text. An empty key leaves the previous text in place; with
        /// English voice on, the same key names the clip loaded from Resources under Voice/.
        /// </summary>
        [Space]
        [SerializeField]
        private string textKey;

        /// <summary>
        /// Whole seconds during which clicks are ignored after the step appears; the LockClick
        /// coroutine waits this long before re-enabling them.
        /// </summary>
        [Space]
        [SerializeField]
        private int lockClickTime;

        /// <summary>
        /// Whole seconds before the step advances by itself, extended until a still-playing voice
        /// clip ends plus half a second. Ignored when disableAutoClick is set.
        /// </summary>
        [SerializeField]
        private int autoClickTime;

        [Space]
        [SerializeField]
        private bool availableSkipButton;

        [SerializeField]
        private bool disableAutoClick;
        #endregion Fields

        #region Properties
        public Sprite StepBackgroundSprite { get => stepBackgroundSprite; set => stepBackgroundSprite = value; }
        public Color StepColor { get => stepColor; set => stepColor = value; }
        public DialogAnimations Animation { get => animation; set => animation = value; }
        public EmojiType Emoji { get => emoji; set => emoji = value; }
        public string TextKey { get => textKey; set => textKey = value; }
        public int LockClickTime { get => lockClickTime; set => lockClickTime = value; }
        public int AutoClickTime { get => autoClickTime; set => autoClickTime = value; }
        public bool AvailableSkipButton { get => availableSkipButton; set => availableSkipButton = value; }
        public bool DisableAutoClick { get => disableAutoClick; set => disableAutoClick = value; }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// Sets everything except the background sprite and colour, which stay at their defaults
        /// (null sprite, all-zero Color) unless assigned through the properties.
        /// </summary>
        public DialogStep
            (DialogAnimations animation, string textKey, int lockClickTime, int autoClickTime, bool availableSkipButton, bool disableAutoClick, EmojiType emojiType)
        {
            Animation = animation;
            TextKey = textKey;
            LockClickTime = lockClickTime;
            AutoClickTime = autoClickTime;
            AvailableSkipButton = availableSkipButton;
            DisableAutoClick = disableAutoClick;
            Emoji = emojiType;
        }
        #endregion Constructors

        #region Unity events

        #endregion Unity events

        #region Methods

        #endregion Methods
    }
}
