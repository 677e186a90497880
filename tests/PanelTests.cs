/*
 * Xunit tests for UI scripts: health sliders, panels shown by pointer clicks or by clicks on
 * tagged boxes, a 2D cell that replaces an item dragged away, and a 2D goal. Scenes are built with
 * Scene.Make, Box and SceneBuilder.Add, which sets fields by name before Begin. Clicks go through
 * Host.Click with a button number and a position, and each check follows at least one frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Health bars, click panels and the 2D goal.</summary>
public class PanelTests : World
{
    [Fact]
    public void ClicksMoveHealthByTenWithinZeroToHundred()
    {
        Slider slider = Scene.Make("Slider").AddComponent<Slider>();
        SceneBuilder.Add<HealthBarControl>(Scene.Make("Bar"), "HPslider", slider);
        Begin();
        // The slider starts full. A right click (button 1) at full health changes nothing, and
        // eleven left clicks take 100 down by ten each but stop at 0. One right click then gives
        // 10, which the slider shows as 0.1.
        Assert.Equal(1f, slider.value);
        Host.Click(1, Vector3.zero);
        Host.Frame();
        Assert.Equal(1f, slider.value);
        for (int i = 0; i < 11; i++)
        {
            Host.Click(0, Vector3.zero);
            Host.Frame();
        }
        Assert.Equal(0f, slider.value);
        Host.Click(1, Vector3.zero);
        Host.Frame();
        Assert.Equal(0.1f, slider.value, 5);
    }

    [Fact]
    public void EnemyDealsOneToNinetyNineDamageShownOnTheSlider()
    {
        Slider slider = Scene.Make("Slider").AddComponent<Slider>();
        GameObject player = Box("Player", "Player", 0, 0, body: true);
        HPbarControler hp = SceneBuilder.Add<HPbarControler>(player, "slider", slider);
        // The enemy trigger overlaps the player at x 0.5, so the first frame deals one hit.
        Box("Enemy", "Enemy", 0.5f, 0, trigger: true);
        Begin();
        Host.Frame();
        // One hit of 1 to 99 from 155 leaves 56 to 154, and the slider shows the remaining health
        // divided by 155.
        Assert.InRange(hp.GetCurrentHP(), 155 - 99, 155 - 1);
        Assert.Equal(hp.GetCurrentHP() / 155f, slider.value, 5);
    }

    [Fact]
    public void PanelsHideAtStartShowOnAClickAndCloseDropsThem()
    {
        // Listed before their panels, as a scene may list them.
        GameObject clickObject = Scene.Make("ClickUI");
        GameObject exampleObject = Scene.Make("Example");
        GameObject define = Scene.Make("DefinePanel");
        GameObject item = Scene.Make("ItemPanel");
        // Both scripts have a field named DefinePanel, but the example's field is given the item
        // panel.
        ClickUI clickUI = SceneBuilder.Add<ClickUI>(clickObject, "DefinePanel", define);
        var example = SceneBuilder.Add<ObjectClickExample>(exampleObject, "DefinePanel", item);
        close closer = SceneBuilder.Add<close>(Scene.Make("Close"), "DefinePanel", define, "ItemPanel", item);
        Begin();
        // Begin hides both panels, even though the click objects were made before them.
        Assert.False(define.activeSelf || item.activeSelf);

        clickUI.OnPointerClick(new PointerEventData(null));
        example.OnPointerClick(new PointerEventData(null));
        Assert.True(define.activeSelf && item.activeSelf);
        // Drop hides both panels that close was given.
        closer.Drop();
        Assert.False(define.activeSelf || item.activeSelf);
    }

    [Fact]
    public void ClickOnAnItemShowsItsPanel()
    {
        // The camera stands at z −10 in front of the boxes. Clicks at x 6, 3 and 0 hit nothing,
        // the box tagged item and the box tagged Item, so the two tags are told apart by case.
        GameObject camera = Scene.Make("Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        GameObject ui1 = Scene.Make("UI1");
        GameObject ui2 = Scene.Make("UI2");
        SceneBuilder.Add<ClickSwitch>(Scene.Make("ClickSwitch"), "UI1", ui1, "UI2", ui2);
        Box("Item", "Item", 0, 0);
        Box("item", "item", 3, 0);
        Begin();
        Assert.False(ui1.activeSelf || ui2.activeSelf);

        Host.Click(0, new Vector3(6, 0, 0));
        Host.Frame();
        Assert.False(ui1.activeSelf || ui2.activeSelf);
        Host.Click(0, new Vector3(3, 0, 0));
        Host.Frame();
        Assert.True(ui2.activeSelf);
        Assert.False(ui1.activeSelf);
        Host.Click(0, Vector3.zero);
        Host.Frame();
        Assert.True(ui1.activeSelf);
    }

    [Fact]
    public void CellPutsACopyBackWhenAMatchingItemLeaves()
    {
        GameObject parent = Scene.Make("Items");
        // Cell and item share the Apple tag and position. Moving the item out of the trigger
        // retags it Dragged and leaves one Apple copy under the parent at the cell's local
        // position (2, 0, 0).
        GameObject cell = Scene.Make("Cell", "Apple", 2, 0);
        cell.AddComponent<BoxCollider2D>().isTrigger = true;
        SceneBuilder.Add<CellScript>(cell, "ItemParent", parent, "tagname", "Dragged");
        GameObject item = Scene.Make("Item", "Apple", 2, 0);
        item.AddComponent<BoxCollider2D>();
        item.AddComponent<Rigidbody2D>();
        Begin();

        item.transform.position = new Vector3(6, 0, 0);
        Host.Frame();
        Assert.Equal("Dragged", item.tag);
        GameObject copy = GameObject.FindGameObjectsWithTag("Apple")[1];
        Assert.Equal(parent.transform, copy.transform.parent);
        Assert.Equal(new Vector3(2, 0, 0), copy.transform.localPosition);

        // Bringing the retagged item back and taking it out again must not make a second copy, so
        // there are still only two Apple objects: the cell and one copy.
        item.transform.position = new Vector3(2, 0, 0);
        Host.Frame();
        item.transform.position = new Vector3(6, 0, 0);
        Host.Frame();
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Apple").Length);
    }

    [Fact]
    public void GoalHidesOnceThePlayerTouchesIt()
    {
        GameObject goal = Scene.Make("Goal", "Untagged", 0, 0);
        goal.AddComponent<BoxCollider2D>();
        goal.AddComponent<Goal>();
        GoalAnimation counter = Scene.Make("Counter").AddComponent<GoalAnimation>();
        GameObject player = Scene.Make("Player", "Player", 3, 0);
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Rigidbody2D>();
        Begin();
        Host.RunFrames(2);
        Assert.True(goal.activeSelf);

        // At x 3 the boxes do not touch; at x 1 they do. Two frames later the goal is hidden and
        // the counter's count field, read by name, is 5.
        player.transform.position = new Vector3(1, 0, 0);
        Host.RunFrames(2);
        Assert.False(goal.activeSelf);
        Assert.Equal(5f, SceneBuilder.Get<float>(counter, "count"));
    }
}
