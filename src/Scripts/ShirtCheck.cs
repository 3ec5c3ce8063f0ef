/*
 * Shows a card-shirt image in white and enables its button only when the matching stars are
 * complete; otherwise the image is grey and the button is disabled. It rechecks on enable and on
 * every frame, summing the stars each time.
 */
using UnityEngine;
using UnityEngine.UI;
using MelsaVo;

public class ShirtCheck : MonoBehaviour
{
    [SerializeField]
    public int _world;
    [SerializeField]
    public Image image;
    private void OnEnable()
    {
        Check();
    }
    private void Update()
    {
        Check();
    }

    public void Check()
    {
        int stars = 0;
        // _world 10 selects the whole game: all 200 levels must total exactly 600 stars.
        if (_world == 10)
        {
            for (int i = 1; i <= 200; i++)
            {
                stars += ProfilesController.Instance.CurrentProfile.GetLevelData(i).StarsCount;
            }
            if (stars == 600)
            {
                image.color = Color.white;
                GetComponent<Button>().enabled = true;
            }
            else
            {
                image.color = Color.gray;
                GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            // Otherwise _world is zero-based: 2 sums levels 81 to 120 and needs exactly 120 stars.
            for (int i = _world * 40 + 1; i < (_world + 1) * 40 + 1; i++)
            {
                stars += ProfilesController.Instance.CurrentProfile.GetLevelData(i).StarsCount;
            }
            if (stars == 120)
            {
                image.color = Color.white;
                GetComponent<Button>().enabled = true;
            }
            else
            {
                image.color = Color.gray;
                GetComponent<Button>().enabled = false;
            }

        }


    }
}
