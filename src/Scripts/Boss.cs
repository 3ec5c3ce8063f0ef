/*
 * Sums the profile's stars over 200 levels, in five blocks of 40, to drive the boss panel: a
 * slider, four bonus icons, a defeated marker with a light animation, a one-time card reveal and
 * auto-played dialogs. Initialize must run before Dialog, because Dialog reads the world flags and
 * the total that Initialize leaves in world and _score. Check delays Dialog by one second. Update
 * hides the revealed card once its image has been switched off.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaVo;

public class Boss : MonoBehaviour
{
    /// <summary>
    /// Per-block flags that Initialize sets once a 40-level block reaches 90 stars; nothing here
    /// sets them back to false.
    /// </summary>
    bool[] world = new bool[5];

    /// <summary>
    /// Holds the last Boss to run Awake; a later instance overwrites it.
    /// </summary>
    public static Boss instance;

    public Slider _slider;

    public int _world;

    public int _score;

    public GameObject _defeated;

    public TrophiesTypes _types;

    public GameObject _card;

    public Image _cardImage;

    public Image _backgoundImage;

    public Sprite _backgoundSprite;

    public int first;
    public int second;
    public int third;

    public GameObject _firstBonus;
    public GameObject _secondBonus;
    public GameObject _thirdBonus;
    public GameObject _fourthBonus;

    public Animator light;

    private void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        _score = 0;
        // The running sum only grows, so checking it inside the loop sets the flag exactly when
        // the block's total is at least 90.
        for (int i = 1; i < 41; i++)
        {
            _score += ProfilesController.Instance.CurrentProfile.GetLevelData(i).StarsCount;
            if (_score >= 90)
                world[0] = true;
        }
        _score = 0;
        for (int i = 41; i < 81; i++)
        {
            _score += ProfilesController.Instance.CurrentProfile.GetLevelData(i).StarsCount;
            if (_score >= 90)
                world[1] = true;
        }
        _score = 0;
        for (int i = 81; i < 121; i++)
        {
            _score += ProfilesController.Instance.CurrentProfile.GetLevelData(i).StarsCount;
            if (_score >= 90)
                world[2] = true;
        }
        _score = 0;
        for (int i = 121; i < 161; i++)
        {
            _score += ProfilesController.Instance.CurrentProfile.GetLevelData(i).StarsCount;
            if (_score >= 90)
                world[3] = true;
        }
        _score = 0;
        for (int i = 161; i < 201; i++)
        {
            _score += ProfilesController.Instance.CurrentProfile.GetLevelData(i).StarsCount;
            if (_score >= 90)
                world[4] = true;
        }
        // _score is rebuilt as the total over all 200 levels, and the slider, bonuses and dialogs
        // all use this total.
        _score = 0;
        for (int i = 1; i < 201; i++)
            _score += ProfilesController.Instance.CurrentProfile.GetLevelData(i).StarsCount;
        if (world[0] && world[1] && world[2] && world[3] && world[4] && _score >= 450)
        {
            _defeated.SetActive(true);
            light.enabled = true;
            light.Play("Map");
        }
        else
            _defeated.SetActive(false);
        _slider.value = _score;
        // The first two bonuses need only the total, 150 or 300. The third and fourth also need
        // every block flagged.
        if (_score >= 150)
            _firstBonus.GetComponent<Image>().color = Color.white;
        if (_score >= 300)
            _secondBonus.GetComponent<Image>().color = Color.white;
        if (world[0] && world[1] && world[2] && world[3] && world[4])
        {
            if (_score >= 450)
                _thirdBonus.GetComponent<Image>().color = Color.white;
            // The reveal needs a total of exactly 600 and runs once per world, since SetWorldAnim
            // marks it for the profile. With _world 1, the sprite loaded is Card Shirt 5.
            if (_score == 600)
            {
                _fourthBonus.GetComponent<Image>().color = Color.white;
                _backgoundImage.sprite = _backgoundSprite;
                if (ProfilesController.Instance.CurrentProfile.GetWorldAnim(_world) == false)
                {
                    Debug.Log("Open ");
                    ProfilesController.Instance.CurrentProfile.SetWorldAnim(_world);
                    _cardImage.sprite = Resources.Load<Sprite>("Textures/Cards/Cards Shirts/Card Shirt " + (4 + _world));
                    _card.SetActive(true);
                    _card.GetComponent<Animator>().enabled = true;
                    _card.GetComponent<Animator>().Play("Card Open");
                }
            }
        }
        // One call starts at most one dialog. The first threshold whose dialog is not yet shown
        // wins, checked in the order 150, 300, then 450, where 450 also requires all blocks
        // flagged. Page index first pairs with shown-state id first + 1.
        if (_score >= 150 && ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(first + 1).Achieved == false)
        {
            DialogsController.Instance.DialogPages[first].Autoplay = true;
            DialogsController.Instance.InitializeWorld();
        }
        else
        if (_score >= 300 && ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(second + 1).Achieved == false)
        {
            DialogsController.Instance.DialogPages[second].Autoplay = true;
            DialogsController.Instance.InitializeWorld();
        }
        else
        if (world[0] && world[1] && world[2] && world[3] && world[4])
        if (_score >= 450 && ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(third + 1).Achieved == false)
        {
            DialogsController.Instance.DialogPages[third].Autoplay = true;
            DialogsController.Instance.InitializeWorld();
        }
    }

    public void OpenTrophy()
    {
        ProfilesController.Instance.CurrentProfile.IncreaseTrophyQuanity(_types, 1);
    }

    private void Update()
    {
      
            // After the card animation is on and the card image object has been deactivated, the
            // card container is hidden as well.
            if (_card.GetComponent<Animator>().enabled && !_cardImage.gameObject.activeSelf)
                _card.SetActive(false);
    }

    public void Check()
    {
        // Dialog is called by name after one second, so renaming it breaks this call.
        Invoke("Dialog", 1f);
    }

    /// <summary>
    /// Repeats the dialog choice from Initialize, using the stored _score and world flags.
    /// </summary>
    public void Dialog()
    {
        if (_score >= 150 && ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(first + 1).Achieved == false)
        {
            DialogsController.Instance.DialogPages[first].Autoplay = true;
            DialogsController.Instance.InitializeWorld();
        }
        else
        if (_score >= 300 && ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(second + 1).Achieved == false)
        {
            DialogsController.Instance.DialogPages[second].Autoplay = true;
            DialogsController.Instance.InitializeWorld();
        }
        else
        if (world[0] && world[1] && world[2] && world[3] && world[4])
            if (_score >= 450 && ProfilesController.Instance.CurrentProfile.GetDialogsShowedStateWithId(third + 1).Achieved == false)
            {
                DialogsController.Instance.DialogPages[third].Autoplay = true;
                DialogsController.Instance.InitializeWorld();
            }
    }
}
