using Xunit;

namespace Tests
{
    public class StartTest : GameTest
    {
        [Fact]
        public void StartShowsMoneyCoinsAndMonthFromMasterDataAndSave()
        {
            var game = Start();
            string screen = game.Do("screen");
            Assert.Contains("text_coinNumber: \"50\"", screen);
            Assert.Contains("text_gachaCoinNumber: \"5\"", screen);
            Assert.Matches("text_month: \"\\d+月\"", screen);
            game.Do("quit");

            var again = Start();
            Assert.Contains("text_coinNumber: \"50\"", again.Do("screen"));
        }
    }
}
