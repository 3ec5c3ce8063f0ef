/*
 * Scores one world from the stars of its 40 levels and updates that world's map panel: slider,
 * defeated marker, four bonus icons, auto-played dialogs, and a light on the world that holds the
 * current level. Update relies on the _score stored by Initialize, which WorldInit calls on start,
 * to reveal the world's card once.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaVo;

public class MapScore : MonoBehaviour
{
    public Slider _slider;

    /// <summary>
    /// Zero-based world index: 0 covers levels 1 to 40, and 1 covers levels 41 to 80.
    /// </summary>
    public int _world;

    public int _score;

    public GameObject _defeated;

    public TrophiesTypes _types;

    public GameObject _card;

    public Image _cardImage;

    public int first;
    public int second;
    public int third;

    public GameObject _firstBonus;
    public GameObject _secondBonus;
    public GameObject _thirdBonus;
    public GameObject _fourthBonus;

    public Animator light;

    public bool _initialize;

    public void Initialize()
    {
        _score = 0;
        for (int i = _world*40+1; i < (_world+1)*40+1; i++)
        {
            _score += ProfilesController.Instance.CurrentProfile.GetLevelData(i).StarsCount;
        }
        _slider.value = _score;

 
        if (_score >= 90)
            _defeated.SetActive(true);
        else
            _defeated.SetActive(false);

        if (_score >= 30)
            _firstBonus.GetComponent<Image>().color = Color.white;
        if (_score >= 60)
            _secondBonus.GetComponent<Image>().color = Color.white;
        if (_score >= 90)
            _thirdBonus.GetComponent<Image>().color = Color.white;
        if (_score == 120)
            _fourthBonus.GetComponent<Image>().color = Color.white;
        // Every threshold reached marks its page and reinitializes the controller, with no
        // shown-state check, so a score of 90 flags all three pages in one call.
        if (_score >= 30)
        {
            DialogsController.Instance.DialogPages[first].Autoplay = true;
            DialogsController.Instance.InitializeWorld();
        }
        if (_score >= 60)
        {
            DialogsController.Instance.DialogPages[second].Autoplay = true;
            DialogsController.Instance.InitializeWorld();
        }
        if (_score >= 90)
        {
            DialogsController.Instance.DialogPages[third].Autoplay = true;
            DialogsController.Instance.InitializeWorld();
        }
        // The light plays only while the maximum open level is not 200 and the current level is in
        // this world's range, for example levels 41 to 80 for _world 1.
        if (ProfilesController.Instance.CurrentProfile.GetMaximumOpenLevel() != 200)
        {
            if (ProfilesController.Instance.CurrentProfile.GetCurrentLevel() >= _world * 40 + 1 && ProfilesController.Instance.CurrentProfile.GetCurrentLevel() < (_world + 1) * 40 + 1)
            {
                light.enabled = true;
                light.Play("Map");
            }
        }
        _initialize = true;
    }

    public void OpenTrophy()
    {
        ProfilesController.Instance.CurrentProfile.IncreaseTrophyQuanity(_types, 1);
    }
       
    private void Update()
    {
        // Waiting until CurrentPage is null keeps the reveal from starting during a dialog, and
        // SetWorldAnim stops it from repeating on later frames. With _world 0, the sprite loaded
        // is Card Shirt 4.
        if (_score == 120 && ProfilesController.Instance.CurrentProfile.GetWorldAnim(_world) == false && DialogsController.Instance.CurrentPage == null)
        {
            Debug.Log("Open ");
            ProfilesController.Instance.CurrentProfile.SetWorldAnim(_world);
            _cardImage.sprite = Resources.Load<Sprite>("Textures/Cards/Cards Shirts/Card Shirt " + (4 + _world));
            _card.SetActive(true);
            _card.GetComponent<Animator>().enabled = true;
            _card.GetComponent<Animator>().Play("Card Open");
        }
        if (_card.GetComponent<Animator>().enabled)
            if (!_cardImage.gameObject.activeSelf)
                _card.SetActive(false);

    }
}
