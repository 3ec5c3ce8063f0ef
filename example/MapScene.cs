// Plays the engine's part: builds the world map scene in code, as the scene file holds it, with the project's own classes.
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MelsaVo;

/// <summary>
/// Each Build starts a fresh scene, then creates the singletons, the dialog controller with 18
/// pages, and the map with five world panels and a boss panel. It returns the map so callers can
/// read its panels.
/// </summary>
public static class MapScene
{
    public static WorldInit Build()
    {
        // Drops every object, coroutine and pending Invoke left from an earlier Build, so a second
        // call does not leave old behaviours running in later frames.
        Engine.NewScene();
        // Created active, so Awake runs inside AddComponent and sets ProfilesController.Instance
        // at once; PassLevels depends on that.
        new GameObject("Profiles").AddComponent<ProfilesController>();
        new GameObject("Game").AddComponent<Game>();
        GameObject music = new GameObject("Audio");
        music.AddComponent<AudioController>().Track = music.AddComponent<AudioSource>();
        new GameObject("Trophies").AddComponent<TrophiesWindowsController>().TrophyWindow = Inactive("Trophy window");

        DialogsController dialogs = new GameObject("Dialogs").AddComponent<DialogsController>();
        dialogs.Animator = dialogs.gameObject.AddComponent<Animator>();
        dialogs.audio = dialogs.gameObject.AddComponent<AudioSource>();
        dialogs.BackgroundImage = Inactive("Dialog background").AddComponent<Image>();
        dialogs.DialogText = new GameObject("Dialog text").AddComponent<TMP_Text>();
        dialogs.SkipButtonObject = new GameObject("Skip button");
        // Pages 1..15: worlds 1..5 at 30/60/90 stars; pages 16..18: the boss at 150/300/450 stars.
        for (int i = 0; i < 18; i++)
        {
            // For i = 7 the key is World3_2 (7 / 3 + 1 = 3, 7 % 3 + 1 = 2); for i = 16 it is
            // Boss_2.
            string key = (i < 15 ? "World" + (i / 3 + 1) : "Boss") + "_" + (i % 3 + 1);
            // Ids run from 1 to 18. World pages need level i / 3 * 40 + 1, so i = 7 gives level
            // 81, while every boss page uses level 1.
            DialogPage page = new DialogPage { Id = i + 1, Key = key, LevelIdToAvailable = i < 15 ? i / 3 * 40 + 1 : 1 };
            for (int step = 1; step <= 2; step++)
            {
                // Each page gets two steps, keyed by the page key plus the step number, such as
                // World1_1_2.
                page.DialogSteps.Add(new DialogStep(DialogAnimations.Character1Talk, key + "_" + step, 1, 5, true, false, EmojiType.Happy) { StepColor = Color.white });
            }
            dialogs.DialogPages.Add(page);
        }

        WorldInit map = new GameObject("Map").AddComponent<WorldInit>();
        map._scrollbar = new GameObject("Map scrollbar").AddComponent<Scrollbar>();
        // Panel indexes 0 to 4 go to worlds 1 to 5, and world index 2 gets first = 6, second = 7,
        // third = 8. The boss continues with 15, 16 and 17.
        map._world = new MapScore[5];
        for (int world = 0; world < 5; world++)
        {
            map._world[world] = Panel<MapScore>("World " + (world + 1), world, world * 3);
        }
        map._boss = Panel<Boss>("Boss", 5, 15);
        map._boss._backgoundImage = new GameObject("Boss background").AddComponent<Image>();
        return map;
    }

    // Levels 1..count passed with three stars; the level after them open and available.
    public static void PassLevels(int count)
    {
        // Stops at 200 because the profile holds levels 1..200 and GetLevelData indexes id - 1.
        // With count = 3, levels 1 to 3 are marked passed and level 4 opens with no stars; with
        // count = 200 nothing further opens. Build must run first so ProfilesController.Instance
        // is set.
        for (int id = 1; id <= 200 && id <= count + 1; id++)
        {
            LevelData level = ProfilesController.Instance.CurrentProfile.GetLevelData(id);
            level.IsOpen = level.IsAvailable = true;
            level.IsPassed = id <= count;
            level.StarsCount = id <= count ? 3 : 0;
        }
    }

    /// <summary>
    /// Fills the panel's fields by name through SetField, which fails if T has no field of a given
    /// name, so MapScore and Boss must both declare every one of them. The card starts inactive,
    /// and the card and light animators start disabled.
    /// </summary>
    static T Panel<T>(string name, int world, int firstPage) where T : MonoBehaviour, new()
    {
        GameObject card = Inactive(name + " card");
        card.AddComponent<Animator>().enabled = false;
        Animator light = new GameObject(name + " light").AddComponent<Animator>();
        light.enabled = false;
        T panel = new GameObject(name).AddComponent<T>()
            .SetField("_world", world).SetField("first", firstPage).SetField("second", firstPage + 1).SetField("third", firstPage + 2)
            .SetField("_slider", new GameObject(name + " slider").AddComponent<Slider>()).SetField("_defeated", Inactive(name + " defeated"))
            .SetField("_card", card).SetField("_cardImage", new GameObject(name + " card image").AddComponent<Image>()).SetField("light", light);
        foreach (string bonus in new[] { "_firstBonus", "_secondBonus", "_thirdBonus", "_fourthBonus" })
        {
            GameObject bonusObject = new GameObject(name + bonus);
            // Bonuses start gray; Program counts one as lit only once it has turned white.
            bonusObject.AddComponent<Image>().color = Color.gray;
            panel.SetField(bonus, bonusObject);
        }
        return panel;
    }

    public static GameObject Inactive(string name)
    {
        // Deactivated right after creation, so a component added to it later, like the dialog
        // background Image, gets Awake only when the object is activated.
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
