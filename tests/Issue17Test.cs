/*
 * Checks three behaviours: the debug book fill, the review prompt after rating, and the time
 * warp's month pick. Debug opens the debug menu, taps function row n and closes the menu again,
 * returning all three outputs joined. OpenWarp reaches the time warp screen through the rainbow
 * ball menu. The book and ball counts are read straight from the managers' static instances.
 */
using System.Linq;
using Host;
using Xunit;
using Cat = bookManager.CATEGORY;

namespace Tests
{
    // Issue 17: the debug book fill, the review prompt once rated, the time warp's pick.
    public class Issue17Test : GameTest
    {
        const string Warp = "tap Canvas-timeWarp/DocumentRoot/";

        static string Debug(Game game, int n) => game.Do("tap Canvas-Debug/DocumentRoot/BUTTON_debug") + game.Do("tap Canvas-Debug/DocumentRoot/ScrollView/Viewport/Content/debugFunction(Clone)#" + n) + game.Do("tap Canvas-Debug/DocumentRoot/BUTTON_debug");

        static string OpenWarp(Game game) => game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_rainbowBall") + game.Do("tap Canvas-rainbowBall/DocumentRoot/SECTION_list01/BUTTON_timeWarp");

        [Fact]
        public void BookFillAddsFifteenNewEntriesATap()
        {
            Game game = Play(debug: true);
            int Got() => new[] { Cat.CUSTOMER, Cat.GOODS, Cat.GACHA }.Sum(k => bookManager.instance.HowManyGet(k));
            int before = Got();
            // Eight taps at fifteen new entries each give the 120 checked below, summed over the
            // customer, goods and gacha categories.
            for (int i = 0; i < 8; i++) Debug(game, 9);
            Assert.Equal(before + 120, Got());
        }

        [Fact]
        public void ReviewPromptStaysAwayOnceRated()
        {
            // A seeded reviewCount of 3 makes the prompt appear on this start.
            Game game = Play("\"reviewCount\":3");
            Assert.Contains("== Canvas-review", game.Do("screen"));
            game.Do("tap Canvas-review/DocumentRoot/BUTTON_ok");
            game.Do("quit");
            // Four more restarts each confirm the prompt stays hidden once it was answered with
            // BUTTON_ok.
            for (int i = 0; i < 4; i++)
            {
                game = Start();
                Assert.DoesNotContain("== Canvas-review", game.Do("screen"));
                game.Do("quit");
            }
        }

        [Fact]
        public void TimeWarpSpendsNoBallWithoutAPickedMonth()
        {
            Game game = Play(debug: true);
            OpenWarp(game);
            game.Do(Warp + "SECTION_09/BUTTON_09");
            game.Do(Warp + "BUTTON_use");
            Assert.Equal(0, rainbowManager.instance.GetRainbowBallCount());
            // After debug function 4, a use with no month picked leaves the ball count at 1 and
            // the warp screen open, so nothing was spent.
            Debug(game, 4);
            OpenWarp(game);
            game.Do(Warp + "BUTTON_use");
            Assert.Equal(1, rainbowManager.instance.GetRainbowBallCount());
            Assert.Contains("== Canvas-timeWarp", game.Do("screen"));
        }
    }
}
