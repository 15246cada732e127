using IO.Operations;
using Xunit;

public class RefDataTests
{
    [Fact]
    public void AllTablesLoadThroughMgrMainStart()
    {
        Game.Start();

        Assert.Equal(30001, BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(30001).heroId);
        Assert.Equal(MySkillType.ACTIVE, BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(1001).skillType);
        Assert.Equal(30003, BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(30003).itemId);
        Assert.NotEqual("SingleFight", BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("SingleFight"));
        Assert.Equal(0, BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(0).rank);
        Assert.True(BaseRefDataSingleton<RefTaskRewardList>.Instance.IsLoaded);
    }
}
