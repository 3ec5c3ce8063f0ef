/*
 * Initializes every world score panel and the boss panel on start. It then moves the map scrollbar
 * to the world that holds the profile's current level.
 */
using UnityEngine;
using MelsaVo;
using UnityEngine.UI;

public class WorldInit : MonoBehaviour
{
    public MapScore[] _world;
    public Boss _boss;
    public bool init;
    public Scrollbar _scrollbar;
    // Start is called before the first frame update
    void Start()
    {
        init = false;

        foreach (MapScore x in _world)
        {
            x.Initialize();
        }
        _boss.Initialize();
        GetWorldByLevel(ProfilesController.Instance.CurrentProfile.GetCurrentLevel());
        // Each world takes a fifth of the scrollbar: level 95 gives (95 - 1) / 40 + 1 = 3, so the
        // value is 0.4.
        _scrollbar.value = (GetWorldByLevel(ProfilesController.Instance.CurrentProfile.GetCurrentLevel())-1)*0.2f;
      
    }
    public int GetWorldByLevel(int level)
    {
        int lvl = 40;
        Debug.Log("OPEN WORLD: " + ((level - 1) / lvl + 1));
        return (level - 1) / lvl + 1;
    }
}
