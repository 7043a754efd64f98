using QWLib;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void StartRunsThroughLogoToTheUpdateCheckAndOffersEnterGame()
    {
        Game.StartToUpdate();
        // The logo scene showed its panel, the Debug badge as the client info says.
        Assert.True(Game.LogoShown, "logo panel");
        Assert.Equal(Singleton<ClientInfo>.Instance.enableDebug, Game.LogoDebug);
        if (Game.Scene != "UPDATE")
        {
            // Another test went on from the start: the client's own restart runs the update check again.
            ConnectManager.Instance.ReStart();
            Assert.True(Game.Wait(() => Game.Scene == "UPDATE" && Game.Find<UpdatePanel>() != null, 10), "UPDATE scene, not " + Game.Scene);
        }
        Assert.NotNull(UpdateController.Instance);
        // On a first start the agreement is asked before EnterGame shows.
        Assert.True(Game.Wait(() => Game.Find<AgreementNotifyWindow>() != null || Game.Active(Game.Find<UpdatePanel>(), "EnterGame"), 20), "EnterGame offered");
    }

    [Fact]
    public void GuestLoginReachesTheHallWithTheServersAccount()
    {
        Game.ToHall();
        var account = Game.Server.State.Find(QWData.DataUser.Instance.uin);
        HallTopPanel top = Game.Find<HallTopPanel>();
        Assert.Equal(account.Nick, Game.Child<Text>(top, "UserInfo/UserName").text);
        Assert.Equal(GlobalTool.formateMoney(account.Coin, GlobalTool.FormateMoneyType.TypeChinessForShort), Game.Child<Text>(top, "TopList/GoldCoin/Coin").text);
    }
}
