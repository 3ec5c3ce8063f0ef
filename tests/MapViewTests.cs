/*
 * Tests the map's view components, each on a fresh scene: MapPicture's page arrows and scrollbar,
 * the Scroll wrapper over a ScrollRect, a collider-name trigger and several small scene
 * behaviours. Components built with Scene.Load get their serialized fields before Awake and
 * OnEnable, as in a loaded scene. Animated moves are checked after a number of Engine.Frame calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using MelsaVo;
using MelsaVo.Conditions;

public class MapViewTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so no objects, coroutines or Invokes carry over from
    /// the previous test.
    /// </summary>
    public MapViewTests() => Engine.NewScene();

    static ButtonState Arrow()
    {
        ButtonState arrow = Scene.Add<ButtonState>();
        arrow.gameObject.AddComponent<Button>();
        arrow.gameObject.AddComponent<Image>();
        return arrow;
    }

    static bool On(ButtonState arrow) => arrow.GetComponent<Button>().enabled && arrow.GetComponent<Image>().color == Color.white;

    /// <summary>
    /// Each NextSheet or PastSheet is expected to move the scrollbar by the 0.5 step, so the sheets
    /// sit at 0, 0.5 and 1.
    /// </summary>
    static MapPicture Pages(out ButtonState left, out ButtonState right, out Scrollbar scrollbar) =>
        Scene.Load<MapPicture>(("_step", 0.5f), ("_left", left = Arrow()), ("_right", right = Arrow()), ("_scrollbar", scrollbar = Scene.Add<Scrollbar>()));

    static RectTransform At(string name, Vector3 position)
    {
        RectTransform rectTransform = (RectTransform)new GameObject(name).transform;
        rectTransform.localPosition = position;
        return rectTransform;
    }

    static Scroll Scroller(out RectTransform content)
    {
        // Content starts at x 300, is 200 high and scrolls vertically only; ScrollToBase is
        // expected to put it back at (300, 0).
        content = At("content", new Vector3(300, 0));
        content.sizeDelta = new Vector2(0, 200);
        ScrollRect rect = Scene.Add<ScrollRect>();
        rect.content = content;
        rect.horizontal = false;
        return Scene.Load<Scroll>(("scrollRect", rect), ("scrollbar", Scene.Add<Scrollbar>()));
    }

    [Fact]
    public void MapPages()
    {
        MapPicture pages = Pages(out ButtonState left, out ButtonState right, out Scrollbar scrollbar);
        Assert.True(!On(left) && On(right));
        pages.NextSheet();
        Engine.Frame(0.1f);
        Assert.Equal(0.5f, scrollbar.value);
        Assert.Equal(2, pages.IdSheet);
        Assert.True(On(left) && On(right));
        pages.NextSheet();
        Assert.False(On(right));
        pages.PastSheet();
        Assert.Equal(0.5f, scrollbar.value);
        Assert.True(On(right));
    }

    [Fact]
    public void Scrolling()
    {
        Scroll scroll = Scroller(out RectTransform content);
        // A Transform target is expected to set the normalized position (y 50 gives 0.5), while a
        // vector moves the content itself.
        scroll.ScrollTo(At("target", new Vector3(0, 50)));
        Assert.Equal(0.5f, scroll.ScrollRect.verticalNormalizedPosition);
        scroll.ScrollTo(new Vector3(0, 100));
        Assert.Equal(new Vector3(0, 100), content.localPosition);
        scroll.ScrollToBase();
        Assert.Equal(new Vector3(300, 0), content.localPosition);
        // MoveTo animates: one 0.1 s frame does not reach the target, four frames in total do.
        scroll.MoveTo(new Vector3(100, 0));
        Engine.Frame(0.1f);
        Assert.NotEqual(new Vector3(100, 0), content.localPosition);
        for (int i = 0; i < 3; i++) Engine.Frame(0.1f);
        Assert.Equal(new Vector3(100, 0), content.localPosition);
        // The two change handlers mirror each other: the rect's y feeds the scrollbar, and the
        // scrollbar value feeds the rect's vertical position.
        scroll.OnScrollRectValueChanged(new Vector2(0.2f, 0.7f));
        Assert.Equal(0.7f, scroll.Scrollbar.value);
        scroll.OnScrollbarValueChanged(0.4f);
        Assert.Equal(0.4f, scroll.ScrollRect.verticalNormalizedPosition);
    }

    [Fact]
    public void ScrollAndPageClamps()
    {
        Scroll scroll = Scroller(out RectTransform content);
        // Out-of-range targets are expected to clamp: y 500 gives 1, content stops at y -300, and
        // MoveTo x 900 stops at 300.
        scroll.ScrollTo(At("target", new Vector3(0, 500)));
        Assert.Equal(1f, scroll.ScrollRect.verticalNormalizedPosition);
        scroll.ScrollTo(new Vector3(0, -900));
        Assert.Equal(new Vector3(0, -300), content.localPosition);
        scroll.MoveTo(new Vector3(900, 0));
        for (int i = 0; i < 4; i++) Engine.Frame(0.1f);
        Assert.Equal(new Vector3(300, 0), content.localPosition);

        MapPicture pages = Pages(out ButtonState left, out _, out Scrollbar scrollbar);
        // PastSheet on the first sheet is expected to stay at sheet 0 and value 0, and repeated
        // NextSheet calls to stop at 1.
        pages.PastSheet();
        Assert.Equal((0, 0f), (pages.IdSheet, scrollbar.value));
        Assert.False(On(left));
        for (int i = 0; i < 3; i++) pages.NextSheet();
        Assert.Equal(1f, scrollbar.value);
    }

    [Fact]
    public void Trigger()
    {
        int entered = 0;
        ScrollRectMoverTrigger trigger = Scene.Add<ScrollRectMoverTrigger>();
        trigger.OnTriggerEnterColliderName = "Map mover";
        trigger.OnTriggerEnterEvent.AddListener(() => entered++);
        // Only a collider whose object name equals OnTriggerEnterColliderName is expected to raise
        // the event.
        trigger.gameObject.SendMessage("OnTriggerEnter2D", Scene.Add<Collider2D>("Level 3"));
        Assert.Equal(0, entered);
        trigger.gameObject.SendMessage("OnTriggerEnter2D", Scene.Add<Collider2D>("Map mover"));
        Assert.Equal(1, entered);
    }

    [Fact]
    public void KingCard()
    {
        GameObject king = new GameObject("king"), queen = new GameObject("queen"), jack = new GameObject("jack");
        GameplayCardEffect effect = Scene.Add<GameplayCardEffect>();
        effect.CurrentEffectParameter = 5;
        // Field names are passed as declared; with parameter 5, only the king is expected to show
        // after one frame.
        Scene.Load<KingCheck>(("kingObj", king), ("qeenObj", queen), ("jaletObj", jack), ("kingCardEffect", effect));
        Engine.Frame(0.1f);
        Assert.Equal((true, false, false), (king.activeSelf, queen.activeSelf, jack.activeSelf));
    }

    [Fact]
    public void LevelLayout()
    {
        List<GameObject> levels = new List<GameObject> { new GameObject("1"), new GameObject("2"), new GameObject("3") };
        // The third level is expected at start plus two steps: (10, 20 + 2 × -5) = (10, 10).
        Scene.Load<MapLevelsSpaceMaker>(("startPosition", new Vector3(10, 20)), ("step", new Vector3(0, -5)), ("levelsObjects", levels));
        Assert.Equal(new Vector3(10, 10), levels[2].transform.localPosition);
    }

    [Fact]
    public void Description()
    {
        description hover = Scene.Add<description>();
        hover.descriptionPanel = MapScene.Inactive("panel");
        hover.gameObject.SendMessage("OnMouseEnter");
        Assert.True(hover.descriptionPanel.activeSelf);
        hover.gameObject.SendMessage("OnMouseExit");
        Assert.False(hover.descriptionPanel.activeSelf);
    }

    [Fact]
    public void Workshop()
    {
        Scene.Add<WorkshopController>();
        Engine.Frame(0.1f);
        // The serialized lifetime field is expected in the JSON under its own name with the
        // property's value.
        Affect affect = new Affect();
        Assert.Contains("\"lifeTimeInString\":\"" + affect.LifeTimeInString + "\"", JsonUtility.ToJson(affect));
    }
}
