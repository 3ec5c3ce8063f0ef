/*
 * Holds one serialized dialog: its ordered steps, the level that unlocks it, an event for its end,
 * and a step cursor. Initialize rewinds the cursor to the first step, and IncreaseStep and
 * DecreaseStep move it one place. Each of them shows the step through
 * DialogsController.Instance.ShowStep with the page Id, so that controller must exist before any
 * of them is called.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
namespace MelsaVo
{
    [System.Serializable]
    public class DialogPage
    {
        #region Fields
        [SerializeField]
        private int id;

        [SerializeField]
        private string key;

        [Space]
        [SerializeField]
        private bool autoplay;

        [SerializeField]
        private int levelIdToAvailable;

        [SerializeField]
        private LevelStates levelToAvailableState;

        [Space]
        [SerializeField]
        private List<DialogStep> dialogSteps = new List<DialogStep>();

        [Space]
        [SerializeField]
        private UnityEvent endDialogEvent = new UnityEvent();

        /// <summary>
        /// Not serialized. This is the index into DialogSteps, and only Initialize resets it, so
        /// Initialize must be called before stepping.
        /// </summary>
        private int currentStep;
        #endregion Fields

        #region Properties
        public int Id { get => id; set => id = value; }
        public string Key { get => key; set => key = value; }
        public bool Autoplay { get => autoplay; set => autoplay = value; }
        public int LevelIdToAvailable { get => levelIdToAvailable; set => levelIdToAvailable = value; }
        public LevelStates LevelToAvailableState { get => levelToAvailableState; set => levelToAvailableState = value; }
        public List<DialogStep> DialogSteps { get => dialogSteps; set => dialogSteps = value; }
        public UnityEvent EndDialogEvent { get => endDialogEvent; set => endDialogEvent = value; }
        #endregion Properties

        #region Methods
        public void Initialize()
        {
            currentStep = 0;
            // Needs at least one step; an empty list throws here.
            DialogsController.Instance.ShowStep(DialogSteps[currentStep], Id);
        }
        public bool IncreaseStep()
        {
            // On the last step nothing changes and false is returned. With two steps, moving from
            // index 0 gives true and moving from index 1 gives false.
            if (currentStep + 1 >= DialogSteps.Count)
            {
                return false;
            }
            currentStep++;
            DialogsController.Instance.ShowStep(DialogSteps[currentStep], Id);
            return true;
        }
        public void DecreaseStep()
        {
            // On the first step this does nothing, not even re-showing the step.
            if (currentStep > 0)
            {
                currentStep--;
                DialogsController.Instance.ShowStep(DialogSteps[currentStep], Id);
            }
        }
        #endregion Methods
    }
}
