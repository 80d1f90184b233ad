using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;
using Cat = bookManager.CATEGORY;

namespace Tests
{
    // Issue 10: the gacha, the picture book, the profiles and the letters.
    public class Issue10Test : GameTest
    {
        const string Gacha = "Canvas-gacha/DocumentRoot/", Book = "Canvas-book/DocumentRoot/", Profile = "Canvas-bookProfile/";

        static T M<T>() where T : UniqueObject<T> => UniqueObject<T>.instance;
        static float PageX() => Game.Find(Book + "SECTION_page").transform.localPosition.x;
        static int Count(string screen, string pattern) => Regex.Matches(screen, pattern).Count;
        static string Page(int page) => Book + "SECTION_page/NODE_page(Clone)#" + (page + 1) + "/";
        static bool IsThisMonths(int id) => new[] { 0, 1 }.Any(i => M<gachaManager>().GetMonth(id, i) == M<seasonManager>().month + 1);

        [Fact]
        public void DrawingAGachaTakesTheCoinsAndGivesOneOfThisMonthsIntoTheBook()
        {
            var game = Play();
            M<GameManager>().AddGachaCoin(5);
            var works = M<workManager>().workList;
            int work = works.Count;
            works.Add(new workManager.WORKINFO { type = "PLAY_GACHA", target = -1, max = 5 });
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_gacha");
            string s = game.Do("screen");
            Assert.Contains("text_gachaName: \"" + M<gachaManager>().GetGachaGroupName(M<seasonManager>().month) + "\"", s);
            Assert.Contains("text_get: \"0 / 11\"", s);
            Assert.Contains("text_gachaCoin: \"10\"", s);

            game.Do("tap " + Gacha + "BUTTON_tap");
            game.Do("wait 0.5");
            Assert.DoesNotContain("IMAGE_machine <gacha_turn01>", game.Do("screen")); // the machine turns
            game.Do("wait 2");
            Assert.Equal(5, M<GameManager>().GetGachaCoin());
            int id = Enumerable.Range(0, bookManager.GACHAMAX).Single(i => M<bookManager>().isAlreadyGet(Cat.GACHA, i));
            Assert.True(IsThisMonths(id));
            Assert.Equal(1, works[work].now);
            Assert.NotNull(Object.FindObjectOfType<Confetti>());
            s = game.Do("screen");
            Assert.Contains("text_caption: \"" + M<gachaManager>().GetName(id) + "\"", s);
            Assert.Contains("text_get: \"1 / 11\"", s);

            game.Do("tap " + Gacha + "BUTTON_tap"); // the profile is open: no draw
            Assert.Equal(5, M<GameManager>().GetGachaCoin());
            game.Do("tap " + Profile + "DocumentRoot/BUTTON_close");
            game.Do("tap " + Gacha + "BUTTON_tap");
            game.Do("wait 2.5");
            Assert.Equal(0, M<GameManager>().GetGachaCoin());
            Assert.Equal(2, works[work].now);
            game.Do("tap " + Gacha + "BUTTON_tap"); // too few coins: no draw
            game.Do("wait 2.5");
            Assert.Equal(0, M<GameManager>().GetGachaCoin());
            Assert.Equal(2, works[work].now);
        }

        [Fact]
        public void ARainbowBallDrawsElevenCapsulesOfThisMonth()
        {
            var game = Play();
            game.Do("tap Canvas-main_front/DocumentRoot/BUTTON_rainbowBall");
            game.Do("tap Canvas-rainbowBall/DocumentRoot/SECTION_list04/BUTTON_use03");
            game.Do("wait 3");
            Assert.Equal(0, M<rainbowManager>().GetRainbowBallCount());
            Assert.Equal(11, Count(game.Do("screen"), @"\[Canvas-gacha11/Gacha11Grp/SECTION_capsule\d\d/BUTTON_capsule\]"));
            var view = Game.Find("Canvas-gacha/ViewObserver").GetComponent<gachaViewObserver>();
            for (int i = 0; i < 11; i++)
            {
                Assert.DoesNotContain("BUTTON_back11]", game.Do("screen"));
                game.Do("tap Canvas-gacha11/Gacha11Grp/SECTION_capsule" + (i + 1).ToString("D2") + "/BUTTON_capsule");
                game.Do("wait 0.5");
                if (Game.Find("Canvas-bookProfile").activeSelf) game.Do("tap " + Profile + "DocumentRoot/BUTTON_close");
                int id = int.Parse(view.continuityGachaImage[i].sprite.name.Substring(5)) - 1;
                Assert.True(IsThisMonths(id) && M<bookManager>().isAlreadyGet(Cat.GACHA, id));
            }
            game.Do("wait 0.6");
            game.Do("tap Canvas-gacha11/BUTTON_back11");
            Assert.False(Game.Find("Canvas-gacha").activeSelf);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_gacha");
            Assert.Contains(" / 11\"", game.Do("screen"));
        }

        [Fact]
        public void TheBookShowsOnePageAtATimeAndPagesByArrowsSwipeTabsAndScrollbar()
        {
            var game = Play();
            M<bookManager>().Add(Cat.CUSTOMER, 5);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_book");
            string s = game.Do("screen");
            Assert.Equal(12, Count(s, "image_question <"));
            Assert.Contains(Book + "SECTION_page/NODE_page(Clone)#1/IMAGE_question06/image_question <customer06>", s);
            Assert.Equal(1, Count(s, "SECTION_page/NODE_page\\(Clone\\)#\\d+/IMAGE_new"));
            Assert.Contains("IMAGE_new10 <icon_new>", s);
            Assert.Contains(Book + "SECTION_tab/IMAGE_new01 <icon_new>", s);
            Assert.Contains("text_collectionRate: \"1/228\"", s);

            game.Do("tap " + Book + "BUTTON_arrowRight");
            game.Do("wait 0.6");
            Assert.Equal(-640, PageX());
            game.Do("swipe 600 700 100 700");
            game.Do("wait 0.6");
            Assert.Equal(-1280, PageX());
            game.Do("swipe 100 700 600 700");
            game.Do("wait 0.6");
            Assert.Equal(-640, PageX());
            game.Do("drag " + Book + "SCROLLBAR_page 70 0");
            game.Do("wait 1.1");
            Assert.Equal(-1920, PageX());
            game.Do("tap " + Book + "SECTION_tab/BUTTON_letterOff");
            game.Do("wait 1.1");
            Assert.Equal(-17 * 640, PageX());
            Assert.Contains("BUTTON_letterOn]", game.Do("screen"));
        }

        [Fact]
        public void AProfileShowsAGotEntryAndHidesOneNotGot()
        {
            var game = Play();
            M<bookManager>().Add(Cat.GACHA, 0);
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_book");
            game.Do("tap " + Book + "SECTION_tab/BUTTON_gachaOff");
            game.Do("wait 1.1");
            game.Do("tap " + Page(11) + "IMAGE_question01/image_question");
            string s = game.Do("screen");
            Assert.Contains("text_caption: \"" + M<gachaManager>().GetName(0) + "\"", s);
            Assert.Contains("text_description: \"" + M<gachaManager>().GetDescription(0) + "\"", s);
            Assert.Contains("text_month01: \"" + M<gachaManager>().GetMonth(0, 0) + "月\"", s);
            Assert.Equal(M<gachaManager>().GetRarity(0), Count(s, "SECTION_gacha/SECTION_star/IMAGE_star0\\d <"));
            game.Do("tap " + Profile + "DocumentRoot/BUTTON_share");
            game.Do("wait 0.5");
            Assert.True(Game.Find("Canvas-screenShot").activeSelf);

            game.Do("tap Canvas-screenShot/DocumentRoot/BUTTON_back");
            game.Do("tap " + Profile + "DocumentRoot/BUTTON_close");
            game.Do("tap " + Page(11) + "IMAGE_question02/image_question");
            s = game.Do("screen");
            Assert.Contains("text_caption: \"???\"", s);
            Assert.DoesNotContain("text_description", s);
        }

        [Fact]
        public void ALetterComesShowsDragsAndTheTwelfthHasTheEndingThatAsksForAReviewOnce()
        {
            var game = Play();
            for (int i = 0; i < 3; i++) M<bookManager>().Add(Cat.CUSTOMER, i);
            game.Do("wait 0.1");
            string s = game.Do("screen");
            Assert.Contains("IMAGE_letter <information_letter>", s);
            game.Do("tap Canvas-inside/DocumentRoot/BUTTON_letter");
            Assert.Contains(Profile + "SECTION_letter <letter01>", game.Do("screen"));
            Transform letter = Game.Find(Profile + "SECTION_letter").transform;
            float y = letter.localPosition.y;
            game.Do("drag " + Profile + "SECTION_letter 0 100");
            Assert.Equal(y + 100, letter.localPosition.y);
            game.Do("drag " + Profile + "SECTION_letter 0 5000");
            Assert.Equal(-y, letter.localPosition.y);
            game.Do("tap " + Profile + "SECTION_letter/BUTTON_close");
            Assert.False(Game.Find("Canvas-inside/DocumentRoot/BUTTON_letter").activeSelf);

            for (int i = 3; i < 48; i++) M<bookManager>().Add(Cat.CUSTOMER, i);
            for (int i = 0; i < 12; i++) M<bookManager>().Add(Cat.GOODS, i);
            Assert.True(M<bookManager>().isAlreadyGet(Cat.LETTER, 11));
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_book");
            game.Do("tap " + Book + "SECTION_tab/BUTTON_letterOff");
            game.Do("wait 1.1");
            for (int round = 0; round < 2; round++)
            {
                game.Do("tap " + Page(17) + "IMAGE_question12/image_question");
                game.Do("tap " + Profile + "SECTION_letter/BUTTON_ending");
                game.Do("wait 1.1");
                game.Do("tap " + Profile + "SECTION_letter/IMAGE_ending");
                Assert.False(Game.Find(Profile + "SECTION_letter/IMAGE_ending").activeSelf);
                Assert.Equal(round == 0, Game.Find("Canvas-review").activeSelf);
                Game.Find("Canvas-review").SetActive(false);
                game.Do("tap " + Profile + "SECTION_letter/BUTTON_close");
            }
        }

        [Fact]
        public void FirstFullBookShowsTheCompletePopupOnce()
        {
            var game = Play();
            for (int i = 0; i < M<bookManager>().isGet.Length; i++) M<bookManager>().isGet[i] = true;
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_book");
            string s = game.Do("screen");
            Assert.Contains("IMAGE_complete <information_complete>", s);
            Assert.Contains("text_collectionRate: \"228/228\"", s);
            game.Do("tap Canvas-information/DocumentRoot/IMAGE_complete");
            Assert.DoesNotContain("<information_complete>", game.Do("screen"));
            game.Do("tap " + Book + "BUTTON_back");
            game.Do("tap Canvas-global/DocumentRoot/BUTTON_book");
            Assert.DoesNotContain("<information_complete>", game.Do("screen"));
        }

        [Fact]
        public void BookIndexesMapOneToOneOntoNineteenPagesOfSections()
        {
            Play();
            var book = M<bookManager>();
            var all = new[] { Cat.CUSTOMER, Cat.GOODS, Cat.GACHA, Cat.LETTER }
                .SelectMany(c => Enumerable.Range(0, book.GetMax(c)).Select(i => (c, i, b: book.CategoryIndexToBookIndex(c, i)))).ToList();
            Assert.Equal(Enumerable.Range(0, bookViewObserver.PAGEMAX * 12), all.Select(e => e.b).OrderBy(b => b));
            Assert.All(all, e => Assert.Equal((e.c, e.i), (book.BookIndexToCategory(e.b), book.BookIndexToCategoryIndex(e.b))));
            // the section tabs jump to pages 0, 4, 11, 17: each starts its category, the page before ends the previous one
            int[] starts = { 0, 4, 11, 17 };
            Cat[] cats = { Cat.CUSTOMER, Cat.GOODS, Cat.GACHA, Cat.LETTER };
            for (int k = 0; k < 4; k++)
            {
                Assert.Equal(cats[k], book.BookIndexToCategory(starts[k] * 12));
                if (k > 0) Assert.Equal(cats[k - 1], book.BookIndexToCategory(starts[k] * 12 - 1));
            }
            book.Add(Cat.GOODS, 3);
            book.Add(Cat.GOODS, 3);
            Assert.Equal(1, book.HowManyGet(Cat.GOODS));
            Assert.Equal(1, book.GetCollectionCount());
        }

        [Fact]
        public void LettersComeWhenTheOtherEntriesReachEachLetterOpenCount()
        {
            Play();
            var book = M<bookManager>();
            int[] counts = book.letterOpen.param.Select(p => p.COUNT).ToArray();
            int n = 0;
            foreach (var c in new[] { Cat.CUSTOMER, Cat.GOODS, Cat.GACHA })
                for (int i = 0; i < book.GetMax(c); i++)
                {
                    book.Add(c, i);
                    n++;
                    int letters = counts.Count(k => n >= k);
                    Assert.Equal(letters, book.GetLetterCount());
                    if (letters > 0) Assert.True(book.isAlreadyGet(Cat.LETTER, letters - 1) && book.hasNewLetter());
                }
            Assert.Equal(bookManager.LETTERMAX, book.GetLetterCount());
            Assert.True(book.isComplete());
        }

        [Fact]
        public void NewMarksShowUntilTheEntryIsSeen()
        {
            var game = Play();
            var book = M<bookManager>();
            book.Add(Cat.GOODS, 0);
            book.Add(Cat.CUSTOMER, 1);
            Assert.True(book.hasNew(Cat.GOODS) && book.hasNew(Cat.CUSTOMER) && !book.hasNew(Cat.GACHA));
            book.OpenBookProfile(Cat.GOODS, 0, true); // from the gacha: still new
            Assert.True(book.hasNew(Cat.GOODS));
            game.Do("tap " + Profile + "DocumentRoot/BUTTON_close");
            Assert.Contains("BUTTON_book/IMAGE_new <icon_new>", game.Do("screen"));

            game.Do("tap Canvas-global/DocumentRoot/BUTTON_book");
            game.Do("tap " + Page(0) + "IMAGE_question02/image_question");
            game.Do("tap " + Profile + "DocumentRoot/BUTTON_close");
            string s = game.Do("screen");
            Assert.False(book.hasNew(Cat.CUSTOMER));
            Assert.DoesNotContain("IMAGE_new06 <", s);
            Assert.DoesNotContain("SECTION_tab/IMAGE_new01 <", s);
            Assert.Contains("SECTION_tab/IMAGE_new02 <", s);
            book.Add(Cat.CUSTOMER, 1); // got again: not new again
            Assert.False(book.hasNew(Cat.CUSTOMER));

            book.OpenBookProfile(Cat.GOODS, 0);
            Assert.False(book.hasNew());
            Assert.DoesNotContain("BUTTON_book/IMAGE_new <", game.Do("screen"));
        }
    }
}
