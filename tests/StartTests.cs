using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void StartRunsThroughLogoToTheUpdateCheckAndOffersEnterGame()
    {
        Game.StartToUpdate();
        Assert.NotNull(UpdateController.Instance);
        Assert.True(Game.Wait(() => Game.Active(Game.Find<UpdatePanel>(), "EnterGame") || Game.Scene != "UPDATE", 20));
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
