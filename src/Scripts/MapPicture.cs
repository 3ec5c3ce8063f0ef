/*
 * Pages through map sheets with a scrollbar. NextSheet and PastSheet move the scrollbar by _step
 * and toggle the left and right button states. CheckSheet runs on every frame and works out the
 * sheet number from the scrollbar value, so any other scrolling also updates the number and the
 * buttons.
 */
using MelsaVo;
using UnityEngine;
using UnityEngine.UI;
public class MapPicture : MonoBehaviour
{
    int _idSheet;

    [SerializeField]
    private int _maxPicture;

    [SerializeField]
    private float _step;

    [SerializeField]
    private ButtonState _left;

    [SerializeField]
    private ButtonState _right;

    [SerializeField]
    private Button _nextButton;

    [SerializeField]
    private Button _pastButton;

    [SerializeField]
    private GameObject[] _picture;


    [SerializeField]
    private Scrollbar _scrollbar;

    public int IdSheet
    {
        get { return _idSheet; }
    }

    void Awake()
    {
       _idSheet = 0;
        _scrollbar.value = 0;
        _left.Disabled();
        _right.Enabled();
    }
    void Update()
    {
        CheckSheet();
    }

    public void NextSheet()
    {
        _left.Enabled();
        if (_scrollbar.value < 1f)
            _scrollbar.value += _step;
        if (_scrollbar.value > 0.99)
            _right.Disabled();

    }

    public void PastSheet()
    {
        _right.Enabled();
        // The scrollbar only moves back while the sheet number is above zero.
        if (_idSheet > 0)
        {
            _idSheet--;
            _scrollbar.value -= _step;
        }
        if (_scrollbar.value < 0.1f)
            _left.Disabled();
    }


    void CheckSheet()
    {
        if (_scrollbar.value < 0.1)
            _left.Disabled();

        // Below 0.3 is sheet 1, 0.36 to 0.74 is sheet 2 and 0.74 to 0.9 is sheet 3. Values between
        // 0.3 and 0.36, values exactly on an edge, and values above 0.9 leave the number as it
        // was.
        if (_scrollbar.value < 0.3)
            _idSheet = 1;
        if (_scrollbar.value > 0.36 && _scrollbar.value < 0.74)
        {
            _idSheet = 2;
            _left.Enabled();
        }
        if (_scrollbar.value > 0.74 && _scrollbar.value < 0.9)
        {
            _right.Enabled();
            _idSheet = 3;
        }
        if (_scrollbar.value > 0.9)
        {
            _right.Disabled();
            _left.Enabled();
        }
    }
}
