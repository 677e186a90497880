/*
 * Checks one fading stage title, one fading text and two components that place or move a
 * RectTransform, by advancing the host clock and reading alpha values and anchored positions.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The stage title.</summary>
public class TitleTests : World
{
    [Fact]
    public void StageNameHoldsThenFadesAndHidesItself()
    {
        GameObject title = Scene.Make("StageName");
        Image image = title.AddComponent<Image>();
        Text text = Scene.Make("Text").AddComponent<Text>();
        // With fadeStartTime 0.5, alpha holds at 1 at 0.4 s. By 0.6 s the image and text fade
        // together, and by 2.1 s the title has hidden itself.
        SceneBuilder.Add<StageName>(title, "stageName", text, "fadeStartTime", 0.5f, "fadespeed", 0.05f);
        Begin();
        Host.RunSeconds(0.4f);
        Assert.Equal(1f, image.color.a);
        Host.RunSeconds(0.2f);
        Assert.InRange(image.color.a, 0.5f, 0.99f);
        Assert.Equal(image.color.a, text.color.a);
        Host.RunSeconds(1.5f);
        Assert.False(title.activeSelf);
    }

    [Fact]
    public void TextsFadeAndMove()
    {
        Text fading = Scene.Make("StegeName2").AddComponent<Text>();
        SceneBuilder.Add<StegeName2>(fading.gameObject, "fadespeed", 0.1f);
        GameObject scaled = Scene.Make("TextScale");
        RectTransform rect = scaled.AddComponent<RectTransform>();
        scaled.AddComponent<TextScale>();
        GameObject placed = Scene.Make("Placed");
        RectTransform placedRect = placed.AddComponent<RectTransform>();
        placed.AddComponent<RectTransformScript>();
        Begin();
        // RectTransformScript places its rect at (478, -174) on start. StegeName2 lowers alpha by
        // its fadespeed of 0.1 per frame: 0.9 right after Begin and 0.7 two frames on.
        Assert.Equal(new Vector2(478, -174), placedRect.anchoredPosition);
        Assert.Equal(0.9f, fading.color.a, 4);
        Host.RunFrames(2);
        Assert.Equal(0.7f, fading.color.a, 4);

        Host.RunSeconds(1.9f);
        // TextScale stays at the origin through 1.9 s, is partway up at 2.1 s, and stops at y =
        // 7800 by 3.1 s.
        Assert.Equal(Vector2.zero, rect.anchoredPosition);
        Host.RunSeconds(0.2f);
        Assert.InRange(rect.anchoredPosition.y, 1, 7799);
        Host.RunSeconds(1);
        Assert.Equal(new Vector2(0, 7800), rect.anchoredPosition);
    }
}
