using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The gacha box (BoxGacha); the debug list, the customers, the draw, the telephone, the price colours, the cat and
    // the lottery (RandomEntry) are tested with their jobs (Issue13, Issue8, Issue10, Issue11, Issue9, Issue17).
    public class Issue4Test : GameTest
    {
        static List<int> MonthIds(int month)
        {
            gachaManager gacha = UniqueObject<gachaManager>.instance;
            return Enumerable.Range(0, gacha.GetGachaCount(month)).Select(k => gacha.GetGachaIndex(month, k)).ToList();
        }

        [Fact]
        public void BoxHoldsEachCapsuleByWeightIsKeptAndRefills()
        {
            var game = Play();
            gachaManager gacha = UniqueObject<gachaManager>.instance;
            List<int> ids = MonthIds(0);
            // The full box: each capsule id repeated by its weight, sorted.
            List<int> expected = ids.SelectMany((id, k) => Enumerable.Repeat(id, gacha.GetGachaWeightInGroup(0, k))).OrderBy(i => i).ToList();
            List<int> drawn = Enumerable.Range(0, 100).Select(_ => gacha.GetGacha(0)).ToList();
            game.Do("quit");
            Start().Do("wait 0.1");
            gacha = UniqueObject<gachaManager>.instance;
            // The rest of the box is drawn after a restart, so the two draws together must match
            // the box exactly. Any capsule lost or duplicated across the quit fails this.
            drawn.AddRange(Enumerable.Range(0, expected.Count - 100).Select(_ => gacha.GetGacha(0)));
            Assert.Equal(expected, drawn.OrderBy(i => i).ToList());
            // The box is now empty, so this draw refills it.
            Assert.Contains(gacha.GetGacha(0), ids);
        }
    }
}
