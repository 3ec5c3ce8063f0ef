/*
 * Locks or unlocks a world button on start, based on the profile's highest open level. It also has
 * two hooks: one switches on an animator, the other auto-plays a dialog page.
 */
using MelsaVo;
using UnityEngine.UI;
using UnityEngine;

public class OpenWorld : MonoBehaviour
{
    [SerializeField]
    private int world;
    [SerializeField]
    private int dialog;
    [SerializeField]
    private GameObject image;
    [SerializeField]
    private Animator anim;
    private Button button;
    private bool Open;
    /// <summary>
    /// The default of 20 is always replaced in Start by the profile's value.
    /// </summary>
    private int maximumOpenLevel = 20;
    // Start is called before the first frame update
    private void Start()
    {
        Open = false;
        button = GetComponent<Button>();
        button.enabled = false;
        maximumOpenLevel = ProfilesController.Instance.CurrentProfile.GetMaximumOpenLevel();
        // A world stays locked until the open level passes 40 levels per world index: with world
        // 1, a maximum open level of 40 keeps the lock image, while 41 hides it and enables the
        // button.
        if (maximumOpenLevel <= 40 * world)
        {
            image.SetActive(true);
        }
        else
        {   
            button.enabled = true;
            image.SetActive(false);
        }
    }

    void AnimationStart()
    {
        anim.enabled = true;
    }

    void DialogStart()
    {
        // dialog is one-based here, so dialog 1 flags page 0 before the controller is initialized.
        DialogsController.Instance.DialogPages[dialog-1].Autoplay = true;
        DialogsController.Instance.Initialize();
    }
}
