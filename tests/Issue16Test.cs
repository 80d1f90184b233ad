/*
 * Checks four things a player meets through the Host driver. A tap on an off-screen button is
 * refused. A tap on a buy button under a lock panel is refused. The screen dump lists the playing
 * BGM and the sounds played since the last dump. The book icon's new mark survives a quit and a
 * restart. Each check drives the game with game.Do commands and then reads the result from
 * Game.Find or the UniqueObject singletons.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Issue 16: the host as a player meets it.
    public class Issue16Test : GameTest
    {
        [Fact]
        public void ATapRefusesWhatIsOffTheScreen()
        {
            var game = Play();
            Assert.Contains("BUTTON_adIcon is off the screen", game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_adIcon"));
            // The refused tap had no effect: the ad window is still inactive afterwards.
            Assert.False(Game.Find("Canvas-windowAd").activeSelf);
        }

        [Fact]
        public void TheLockPanelCoversALockedFacilitysBuyButton()
        {
            var game = Play("\"money\":2000");
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_facility");
            game.Do("tap Canvas-facility/DocumentRoot/SECTION_warp/BUTTON_warpToy");
            game.Do("wait 1");
            Assert.Contains("lies under SECTION_lock", game.Do("tap Canvas-facility/DocumentRoot/HSCROLL_list/VIEWPORT/CONTENT/NODE_facility(Clone)#7/BUTTON_buy"));
            // Money still at the seeded 2000 and facility 6 still not owned show that the blocked
            // tap bought nothing.
            Assert.Equal(2000, UniqueObject<GameManager>.instance.GetMoney());
            Assert.False(UniqueObject<facilityManager>.instance.HasFacility(6));
        }

        [Fact]
        public void TheScreenListsThePlayingBgmAndTheSoundsPlayedSinceTheLastScreen()
        {
            var game = Play();
            Assert.Contains("SoundManager/BGM0 playing <SPRING>", game.Do("screen"));
            game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_option");
            Assert.Contains("played <BUTTON_OK>", game.Do("screen"));
            // A second dump taken straight after no longer lists BUTTON_OK, so reading the screen
            // clears the played-sounds list.
            Assert.DoesNotContain("played <BUTTON_OK>", game.Do("screen"));
        }

        [Fact]
        public void TheBookIconKeepsItsNewMarkOverARestart()
        {
            var game = Play();
            UniqueObject<bookManager>.instance.Add(bookManager.CATEGORY.CUSTOMER, 5);
            game.Do("quit");
            Assert.Contains("BUTTON_book/IMAGE_new <icon_new>", Start().Do("screen"));
        }
    }
}
