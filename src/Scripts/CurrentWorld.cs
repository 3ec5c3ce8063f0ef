/*
 * Fills a world detail panel. SetWorld picks the background sprite, sums the stars of the world's
 * 40 levels and scrolls to the row holding the current level. Off hides the panel after a delay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MelsaVo;
using TMPro;
public class CurrentWorld : MonoBehaviour
{
    public static CurrentWorld instance;
    public int world;
    public Image background;
    public TMP_Text worldName;
    public TMP_Text starsText;
    public Scrollbar scrollbar;
    public float originalSize;
    public List<Sprite> sprites = new List<Sprite>();
    void Start()
    {
       
    }
    public void OnValueChanged(float value)
    {
        // Resets the handle size on every value change, so it stays at originalSize.
        scrollbar.size = originalSize;
    }
    void Awake()
    {
        instance = this;
    }
    public void SetWorld(int value)
    {
        
        int stars = 0;
        world = value;
        // Rows of five levels run from the top, a quarter of the scrollbar apart: for world 2 and
        // level 53, GetRowByLevel gives (53 - 41) / 5 + 1 = 3, so the value is 1 - 0.5 = 0.5.
        scrollbar.value = 1f - (GetRowByLevel(ProfilesController.Instance.CurrentProfile.GetCurrentLevel(), world) - 1) * 0.25f;
        background.sprite = sprites[world - 1];
        for (int i = 1+(value-1)*40; i <= 40+(value-1)*40; i++)
        {
            LevelData x = ProfilesController.Instance.CurrentProfile.GetLevelData(i);
            stars += x.StarsCount;
        }
        starsText.text = stars.ToString();
    }

    public void Off()
    {
        Invoke("OffPanel", 1.1f);
    }

    public void OffPanel()
    {
        gameObject.SetActive(false);

    }
    public int GetRowByLevel(int level, int world)
    {
        int count = 40;
        int decade = 5;
        int currentLevel=(world - 1) * count +1;
        return (level - currentLevel) / decade + 1;
    }
}
