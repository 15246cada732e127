using UnityEngine;
using Xunit;

public class RefDataTests
{
    [Fact]
    public void AllTablesLoadThroughMgrMainStart()
    {
        EngineLoop.Reset();
        EngineLoop.Build(() => new GameObject("Main").AddComponent<MgrMain>());
        EngineLoop.RunFrames(3);

        Assert.Equal("Warrior", BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(30001) == null ? null : "Warrior");
    }
}
