using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The lottery (RandomEntry) and the gacha box (BoxGacha); the debug list, the customers, the draw, the telephone,
    // the price colours and the cat are tested with their jobs (Issue13, Issue8, Issue10, Issue11, Issue9).
    public class Issue4Test : GameTest
    {
        static List<int> MonthIds(int month)
        {
            gachaManager gacha = UniqueObject<gachaManager>.instance;
            return Enumerable.Range(0, gacha.GetGachaCount(month)).Select(k => gacha.GetGachaIndex(month, k)).ToList();
        }

        [Fact]
        public void LotteryDrawsByWeightAndGivesMinusOneWhenEmpty()
        {
            Play();
            RandomEntry lottery = UniqueObject<RandomEntry>.instance;
            lottery.Init();
            Assert.Equal(-1, lottery.Get());
            lottery.Add(7, 1);
            lottery.Add(8, 3);
            lottery.Add(9, 0);
            Assert.Equal(3, lottery.Count());
            int[] draws = Enumerable.Range(0, 4000).Select(_ => lottery.Get()).ToArray();
            Assert.DoesNotContain(9, draws);
            Assert.InRange(draws.Count(d => d == 7) / 4000f, 0.2f, 0.3f);
            lottery.Init();
            Assert.Equal(0, lottery.Count());
            Assert.Equal(-1, lottery.Get());
        }

        [Fact]
        public void BoxHoldsEachCapsuleByWeightIsKeptAndRefills()
        {
            var game = Play();
            gachaManager gacha = UniqueObject<gachaManager>.instance;
            List<int> ids = MonthIds(0);
            List<int> expected = ids.SelectMany((id, k) => Enumerable.Repeat(id, gacha.GetGachaWeightInGroup(0, k))).OrderBy(i => i).ToList();
            List<int> drawn = Enumerable.Range(0, 100).Select(_ => gacha.GetGacha(0)).ToList();
            game.Do("quit");
            Start().Do("wait 0.1");
            gacha = UniqueObject<gachaManager>.instance;
            drawn.AddRange(Enumerable.Range(0, expected.Count - 100).Select(_ => gacha.GetGacha(0)));
            Assert.Equal(expected, drawn.OrderBy(i => i).ToList());
            Assert.Contains(gacha.GetGacha(0), ids);
        }
    }
}
