/*
 * Clicks in the sample scene and checks where the chosen effect appears. Then it checks that an
 * arrow key removes that effect and shows the next effect's name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SampleSceneTests : SceneTest
{
    static GameObject Spawned(string name) => Host.Roots.FirstOrDefault(g => g.name == name);

    /// <summary>
    /// Returns the position of the first root named after the effect, one frame after the click.
    /// </summary>
    static Vector3 ClickAt(float x, float y, string effect)
    {
        Host.Click(x, y);
        Host.Frame(Program.Step);
        return Spawned(effect).transform.position;
    }

    static string PressRemoving(KeyCode key, string effect)
    {
        Host.Press(key);
        Host.Frame(Program.Step);
        Assert.Null(Spawned(effect));
        return Find("PrefabName").GetComponent<GUIText>().text;
    }

    [Fact]
    public void ClickSpawnsTheChosenEffectAndArrowsWrapAndRemoveIt()
    {
        Load("SampleScene");
        Vector3 fire = ClickAt(250f, 300f, "Fire");
        // A click at (250, 300) places Fire at (2.5, 2.1, 3), while a click at (100, 100) places
        // DustRing at (1, 0.1, 1).
        Assert.Equal((2.5f, 2.1f, 3f), (fire.x, fire.y, fire.z));
        // Left from Fire selects DustRing, and Right from DustRing selects Fire again.
        Assert.Equal("DustRing", PressRemoving(KeyCode.LeftArrow, "Fire"));

        Vector3 dust = ClickAt(100f, 100f, "DustRing");
        Assert.Equal((1f, 0.1f, 1f), (dust.x, dust.y, dust.z));
        Assert.Equal("Fire", PressRemoving(KeyCode.RightArrow, "DustRing"));
    }
}
