/*
 * Tests the world map built by MapScene.Build: the score panels for each world and for the boss,
 * their bonus thresholds and card rewards, world locks, the world view panel and card shirts.
 * Stars are written straight into the profile with Scene.Stars, Scene.Reach or
 * MapScene.PassLevels. Panels are then refreshed by one Engine.Frame or by calling Initialize, and
 * the tests read sliders, lit (white) bonus images and the defeated marker. Some tests rebuild the
 * scene partway through to check another threshold case on new panels.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using MelsaVo;

// The engine's state (objects, time, singletons) is one per process, as in Unity: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WorldMapTests
{
    static bool Lit(GameObject bonus) => bonus.GetComponent<Image>().color == Color.white;

    [Fact]
    public void WorldMapStart()
    {
        WorldInit map = MapScene.Build();
        MapScene.PassLevels(40);
        Engine.Frame(0.1f);
        // After PassLevels(40), only the first world is expected to score, at 120, which also
        // shows on its slider and in the boss total.
        Assert.Equal(new[] { 120, 0, 0, 0, 0 }, map._world.Select(w => w._score));
        Assert.Equal(120, map._world[0]._slider.value);
        Assert.True(map._world[0]._defeated.activeSelf);
        Assert.False(map._world[1]._defeated.activeSelf);
        Assert.Equal(120, map._boss._score);
        Assert.Equal(0.2f, map._scrollbar.value, 3);
    }

    [Fact]
    public void WorldPanel()
    {
        WorldInit map = MapScene.Build();
        // Levels 41 to 52 get 3 stars, then 52 drops to 2: 11 × 3 + 2 = 35, the expected world 2
        // slider, with only the first bonus lit.
        Scene.Stars(41, 52, 3);
        Scene.Stars(52, 52, 2);
        Scene.Reach(53);
        Engine.Frame(0.1f);
        MapScore world2 = map._world[1];
        Assert.Equal(35, world2._slider.value);
        Assert.Equal(new[] { true, false, false, false }, new[] { world2._firstBonus, world2._secondBonus, world2._thirdBonus, world2._fourthBonus }.Select(Lit));
        Assert.Equal(4, DialogsController.Instance.CurrentPage.Id);
        Assert.True(world2.light.enabled);
        Assert.False(map._world[0].light.enabled);
        world2._types = TrophiesTypes.TrophiesType2;
        world2.OpenTrophy();
        Assert.Equal(1, Scene.Profile.ProfileData.TrophiesQuantity[(int)TrophiesTypes.TrophiesType2]);
    }

    [Fact]
    public void WorldPanelThresholds()
    {
        WorldInit map = MapScene.Build();
        MapScore world1 = map._world[0];
        // Levels 1 to 30 at 3 stars with 30 at 2 give 89: the second bonus is expected lit but not
        // the third, with no defeat and no autoplay on page 3. At 90 stars all three are expected.
        Scene.Stars(1, 30, 3);
        Scene.Stars(30, 30, 2);
        world1.Initialize();
        Assert.False(world1._defeated.activeSelf);
        Assert.False(Lit(world1._thirdBonus));
        Assert.True(Lit(world1._secondBonus));
        Assert.False(DialogsController.Instance.DialogPages[2].Autoplay);
        Scene.Stars(30, 30, 3);
        world1.Initialize();
        Assert.True(world1._defeated.activeSelf);
        Assert.True(Lit(world1._thirdBonus));
        Assert.False(Lit(world1._fourthBonus));
        Assert.True(DialogsController.Instance.DialogPages[2].Autoplay);
        Assert.True(world1.light.enabled);

        // A new world 2 panel is expected to stay unlit when level 41 is reached but a later
        // level, 200, is already open.
        MapScore world2 = MapScene.Build()._world[1];
        Scene.Reach(41);
        Scene.Profile.GetLevelData(200).IsOpen = true;
        world2.Initialize();
        Assert.False(world2.light.enabled);
    }

    [Fact]
    public void CardRewardOpensOnce()
    {
        WorldInit map = MapScene.Build();
        MapScene.PassLevels(40);
        Engine.Frame(0.1f);
        MapScore world1 = map._world[0];
        // The card is expected to stay hidden until the open dialog is stepped through; after that
        // it shows "Card Shirt 4" and sets world 0's animation flag, and once hidden it does not
        // reappear on the next frame.
        Assert.False(world1._card.activeSelf);
        DialogsController.Instance.NextStep();
        DialogsController.Instance.NextStep();
        Engine.Frame(0.1f);
        Assert.True(world1._card.activeSelf);
        Assert.Equal("Card Shirt 4", world1._cardImage.sprite.name);
        Assert.True(Scene.Profile.GetWorldAnim(0));
        world1._card.SetActive(false);
        Engine.Frame(0.1f);
        Assert.False(world1._card.activeSelf);
    }

    [Fact]
    public void BossPanel()
    {
        WorldInit map = MapScene.Build();
        // With 100 levels passed and dialogs 1 to 15 shown, the boss slider is expected at 300,
        // with two bonuses lit and page 16 open.
        MapScene.PassLevels(100);
        for (int id = 1; id <= 15; id++) Scene.Profile.SetDialogsShowedStateWithId(id, true);
        Engine.Frame(0.1f);
        Boss boss = map._boss;
        Assert.Equal(300, boss._slider.value);
        Assert.True(Lit(boss._firstBonus) && Lit(boss._secondBonus) && !Lit(boss._thirdBonus));
        Assert.False(boss._defeated.activeSelf);
        Assert.Equal(16, DialogsController.Instance.CurrentPage.Id);
        DialogsController.Instance.NextStep();
        DialogsController.Instance.NextStep();
        // Check is expected to open page 17 only after a delay: no dialog at 0.5 s, page 17 by 1.1
        // s.
        boss.Check();
        Engine.Frame(0.5f);
        Assert.False(DialogsController.Instance.DialogIsActive());
        Engine.Frame(0.6f);
        Assert.Equal(17, DialogsController.Instance.CurrentPage.Id);
        boss.OpenTrophy();
        Assert.Equal(1, Scene.Profile.ProfileData.TrophiesQuantity[(int)boss._types]);
    }

    [Fact]
    public void BossThresholds()
    {
        Boss boss = MapScene.Build()._boss;
        // 49 × 3 + 2 = 149 stars, which is expected to fall short of the first boss bonus.
        Scene.Stars(1, 50, 3);
        Scene.Stars(50, 50, 2);
        boss.Initialize();
        Assert.False(Lit(boss._firstBonus));

        boss = MapScene.Build()._boss;
        MapScene.PassLevels(160);
        boss.Initialize();
        Assert.True(Lit(boss._secondBonus));
        Assert.False(Lit(boss._thirdBonus));
        Assert.False(boss._defeated.activeSelf);

        boss = MapScene.Build()._boss;
        // Levels 1 to 30 of each 40-level block, five blocks at 3 stars: 5 × 30 × 3 = 450, which
        // is expected to light the third bonus and mark defeat but not show the card.
        for (int world = 0; world < 5; world++) Scene.Stars(world * 40 + 1, world * 40 + 30, 3);
        boss.Initialize();
        Assert.True(Lit(boss._thirdBonus));
        Assert.True(boss._defeated.activeSelf);
        Assert.False(boss._card.activeSelf);

        boss = MapScene.Build()._boss;
        MapScene.PassLevels(200);
        boss.Initialize();
        Assert.True(Lit(boss._fourthBonus) && boss._card.activeSelf);
        boss._card.SetActive(false);
        boss.Initialize();
        Assert.False(boss._card.activeSelf);
    }

    [Fact]
    public void WorldLock()
    {
        MapScene.Build();
        GameObject lockImage = new GameObject("lock");
        Animator animator = Scene.Add<Animator>();
        animator.enabled = false;
        OpenWorld world1 = Scene.Load<OpenWorld>(("world", 1), ("dialog", 1), ("image", lockImage), ("anim", animator));
        Button button = world1.gameObject.AddComponent<Button>();
        // With 39 levels passed, world 1 is expected to stay locked, with its button disabled and
        // the lock image shown.
        MapScene.PassLevels(39);
        Engine.Frame(0.1f);
        Assert.False(button.enabled);
        Assert.True(lockImage.activeSelf);

        Scene.Reach(41);
        OpenWorld opened = Scene.Load<OpenWorld>(("world", 1), ("image", lockImage));
        Button openedButton = opened.gameObject.AddComponent<Button>();
        Engine.Frame(0.1f);
        Assert.True(openedButton.enabled);
        Assert.False(lockImage.activeSelf);

        DialogsController.Instance.DialogPages[0].LevelIdToAvailable = 41;
        // DialogStart is expected to open page 1 once that page's level, 41, is reached;
        // AnimationStart enables the animator.
        world1.gameObject.SendMessage("DialogStart");
        Assert.Equal(1, DialogsController.Instance.CurrentPage.Id);
        world1.gameObject.SendMessage("AnimationStart");
        Assert.True(animator.enabled);
    }

    [Fact]
    public void WorldPanelView()
    {
        MapScene.Build();
        // 12 levels at 3 stars give 36, the expected stars text for world 2.
        Scene.Stars(41, 52, 3);
        Scene.Reach(53);
        Sprite world2 = new Sprite();
        CurrentWorld view = Scene.Add<CurrentWorld>();
        view.background = view.gameObject.AddComponent<Image>();
        view.starsText = view.gameObject.AddComponent<TMPro.TMP_Text>();
        view.scrollbar = view.gameObject.AddComponent<Scrollbar>();
        view.sprites.AddRange(new[] { new Sprite(), world2 });
        view.SetWorld(2);
        Assert.Same(world2, view.background.sprite);
        Assert.Equal("36", view.starsText.text);
        Assert.Equal(0.5f, view.scrollbar.value);
        // OnValueChanged is expected to restore the scrollbar size to originalSize, and Off to
        // hide the view only after more than 1 s.
        view.originalSize = 0.2f;
        view.OnValueChanged(0.7f);
        Assert.Equal(0.2f, view.scrollbar.size);
        view.Off();
        Engine.Frame(1f);
        Assert.True(view.gameObject.activeSelf);
        Engine.Frame(0.2f);
        Assert.False(view.gameObject.activeSelf);
    }

    [Fact]
    public void CardShirt()
    {
        MapScene.Build();
        MapScene.PassLevels(80);
        Image[] images = { Scene.Add<Image>(), Scene.Add<Image>() };
        Button[] buttons = new Button[2];
        // With 80 levels passed, the world 1 shirt is expected enabled and white and the world 10
        // shirt disabled and grey, until 200 levels pass.
        int[] worlds = { 1, 10 };
        for (int i = 0; i < 2; i++)
        {
            GameObject shirt = MapScene.Inactive("shirt");
            buttons[i] = shirt.AddComponent<Button>();
            ShirtCheck check = shirt.AddComponent<ShirtCheck>();
            check._world = worlds[i];
            check.image = images[i];
            shirt.SetActive(true);
        }
        Assert.True(buttons[0].enabled);
        Assert.Equal(Color.white, images[0].color);
        Assert.False(buttons[1].enabled);
        Assert.Equal(Color.gray, images[1].color);
        MapScene.PassLevels(200);
        Engine.Frame(0.1f);
        Assert.True(buttons[1].enabled);
    }
}
