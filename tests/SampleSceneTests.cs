using System.Linq;
using UnityEngine;
using Xunit;

public class SampleSceneTests : SceneTest
{
    static GameObject Spawned(string name) => Host.Roots.FirstOrDefault(g => g.name == name);

    [Fact]
    public void ClickSpawnsTheChosenEffectAndArrowsWrapAndRemoveIt()
    {
        Load("SampleScene");
        Host.Click(250f, 300f);
        Host.Frame(Program.Step);
        Vector3 fire = Spawned("Fire").transform.position;
        Assert.Equal((2.5f, 2.1f, 3f), (fire.x, fire.y, fire.z));

        Host.Press(KeyCode.LeftArrow);
        Host.Frame(Program.Step);
        Assert.Null(Spawned("Fire"));
        Assert.Equal("DustRing", Find("PrefabName").GetComponent<GUIText>().text);

        Host.Click(100f, 100f);
        Host.Frame(Program.Step);
        Vector3 dust = Spawned("DustRing").transform.position;
        Assert.Equal((1f, 0.1f, 1f), (dust.x, dust.y, dust.z));

        Host.Press(KeyCode.RightArrow);
        Host.Frame(Program.Step);
        Assert.Null(Spawned("DustRing"));
        Assert.Equal("Fire", Find("PrefabName").GetComponent<GUIText>().text);
    }
}
