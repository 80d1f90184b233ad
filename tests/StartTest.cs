/*
 * Checks that a started game's screen shows coins, gacha coins and month, and that money added
 * before quitting carries over to the next start.
 */
using UnityEngine;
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
            Assert.Contains("text_month: \"5月\"", screen);
            UniqueObject<GameManager>.instance.AddMoney(25);
            game.Do("quit");

            // A second start must show 75, the first run's 50 plus the 25 added before quit.
            var again = Start();
            Assert.Contains("text_coinNumber: \"75\"", again.Do("screen"));
        }
    }
}
