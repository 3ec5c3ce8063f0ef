using UnityEngine;
using MelsaVo;

// What the tests need beside MapScene: the player's profile, and objects loaded as a scene loads them.
static class Scene
{
    /// <summary>
    /// Read anew on each access, so it always follows the controller's current profile.
    /// </summary>
    public static Profile Profile => ProfilesController.Instance.CurrentProfile;

    /// <summary>
    /// Both ends are inclusive. A later call overwrites earlier stars, so Stars(1, 30, 3) then
    /// Stars(30, 30, 2) gives 89.
    /// </summary>
    public static void Stars(int from, int to, int stars)
    {
        for (int id = from; id <= to; id++) Profile.GetLevelData(id).StarsCount = stars;
    }

    public static void Reach(int level)
    {
        LevelData data = Profile.GetLevelData(level);
        // Sets both flags, so the level counts as reached by either check.
        data.IsOpen = data.IsAvailable = true;
    }

    /// <summary>
    /// The new GameObject is active, so Awake runs before any field can be set; use Load when
    /// fields matter.
    /// </summary>
    public static T Add<T>(string name = "object") where T : Component, new() => new GameObject(name).AddComponent<T>();

    // Fields filled before the object is activated, so that Awake and OnEnable see them, as in a loaded scene.
    public static T Load<T>(params (string field, object value)[] fields) where T : MonoBehaviour, new()
    {
        T component = MapScene.Inactive(typeof(T).Name).AddComponent<T>();
        foreach ((string field, object value) in fields) component.SetField(field, value);
        component.gameObject.SetActive(true);
        return component;
    }
}
