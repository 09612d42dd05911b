using Xunit;
namespace Game.Tests {
public class ZzShopDebug { [Fact] public void Dump() { var a = Play.Scene("MyPage"); var b = Play.Run("wait 1", "show", "click ShopButton", "wait 1", "show"); System.IO.File.WriteAllText("/tmp/shopdebug.txt", a + "\n=====\n" + b); } }
}
