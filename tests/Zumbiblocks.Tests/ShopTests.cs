/*
 * Tests the shop and the inventory arrangement in this process by clicking fixed coordinates and
 * reading the game control's money, inventory and selection. Row finds an item's place in
 * shoparray, subtracts the scroll offset shopadicional and clicks the middle of that 40 pixel row;
 * ShopSlot clicks one of the ten inventory slots shown in the shop, five per column. Each test
 * starts with a new profile, so money is 100 and the inventory holds the starter items.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    // the shop (19 -> 21) and the inventory arrangement (23) at 1024x768: rows at y 34 + 40 i, shop slots at x 348 / 473, inventory slots at x 488 / 603
    public class ShopTests
    {
        static sc_gamecontrol Shop()
        {
            sc_gamecontrol gc = Play.Start();
            Play.Click("Shop and profile");
            Play.Click("Shop");
            return gc;
        }

        /// <summary>
        /// Example: an item at index 7 with offset 5 is row 2, clicked at y 50 + 80 = 130, which is
        /// 16 below the row's top at 114.
        /// </summary>
        static void Row(sc_gamecontrol gc, int item) { Play.ClickAt(400, 50 + 40 * (Array.IndexOf(gc.shoparray, item) - gc.shopadicional)); }
        /// <summary>
        /// Slots 0 to 4 are at x 396 and 5 to 9 at x 521; at height 768 slot 2 is clicked at y 584
        /// + 70 = 654.
        /// </summary>
        static void ShopSlot(int i) { Play.ClickAt(i < 5 ? 396 : 521, Screen.height - 184 + 35 * (i % 5)); }

        [Fact]
        public void TheListIsSortedByTypeThenPrice()
        {
            sc_gamecontrol gc = Shop();
            Assert.Equal(21, gc.gamestate);
            // shoparray holds indices into itemtosell, which holds indices into itemlist.
            sc_item[] list = gc.shoparray.Select(i => gc.itemlist[gc.itemtosell[i]]).ToArray();
            for (int i = 1; i < list.Length; i++)
            {
                Assert.True(list[i - 1].tipo <= list[i].tipo);
                if (list[i - 1].tipo == list[i].tipo) Assert.True(list[i - 1].price <= list[i].price);
            }
            Assert.Equal(new[] { 100, 120, 150, 200 }, list.Where(it => it.tipo == 5).Select(it => it.price));
            Assert.Equal(new[] { "Pistola", "Espingarda", "Fuzil", "Bazuca", "Tabua", "Faca" },
                GUI.last.Where(d => d.kind == "Label" && d.rect.x == 350).Select(d => d.text).Take(6));

            // The first row is selected on entry and its item shown on itempivo, with the
            // mannequin hidden.
            Assert.Equal(0, gc.shopselected);
            Assert.Equal("Pistola(Clone)", gc.item_show.name);
            Assert.Same(gc.itempivo, gc.item_show.parent);
            Assert.False(gc.elmanequim.gameObject.activeSelf);
            Assert.True(Play.Shows("-100 $") && Play.Shows("ACC") && Play.Shows("MAG"));
            // A wheel move of -5 scrolls the list by 5 rows.
            Input.Move("MouseWheel", -5);
            Play.Frames(1);
            Assert.Equal(5, gc.shopadicional);
            Row(gc, 9);
            Assert.Equal("Granada(Clone)", gc.item_show.name);
            // The stats shown depend on the item: the grenade shows DMG and RNG but no RAT.
            Assert.True(Play.Shows("DMG") && Play.Shows("RNG") && !Play.Shows("RAT"));
            Assert.Equal(0, Engine.errors);
        }

        [Fact]
        public void BuyTwoSellOneAndTheProfileSurvivesARestart()
        {
            sc_gamecontrol gc = Shop();
            string prefs = PlayerPrefs.path;
            Row(gc, 16);
            Play.Click("Buy");
            Row(gc, 8);
            Play.Click("Buy");
            // 100 - 20 - 40 leaves 40, and the two items fill the first free slots, 2 and 3.
            Assert.Equal(100 - 20 - 40, gc.money);
            Assert.Equal(new[] { 0, 8, 16, 8, -1 }, gc.invent.Take(5));

            // Picking slot 2 selects the owned item for sale at +10.
            ShopSlot(2);
            Assert.Equal(1, gc.shoptype);
            Assert.True(Play.Shows("+10 $"));
            Play.Click("Sell");
            // 40 + 10 = 50.
            Assert.Equal(50, gc.money);
            Assert.Equal(-1, gc.invent[2]);
            Assert.Null(Host.Program.Find("Sell"));

            // A restart with the same profile file must load the saved money and inventory.
            gc = Play.Start(prefs);
            Assert.Equal(50, gc.money);
            Assert.Equal(new[] { 0, 8, -1, 8, -1, -1, -1, -1, -1, -1 }, gc.invent);
        }

        [Fact]
        public void BuyingIsRefusedWithoutTheMoneyOrAFreeSlot()
        {
            sc_gamecontrol gc = Shop();
            // Item 3 costs more than the 100 on hand, so nothing changes.
            Row(gc, 3);
            Play.Click("Buy");
            Assert.Equal(100, gc.money);
            Assert.Equal(-1, gc.invent[2]);

            gc.money = 5000;
            // Slots 2 to 9 are filled and 0 and 1 hold the starter items, so no slot is free.
            for (int i = 2; i < 10; i++) gc.invent[i] = 6;
            Play.Click("Buy");
            Assert.Equal(5000, gc.money);
            Assert.DoesNotContain(3, gc.invent);
        }

        [Fact]
        public void DraggingAnItemOntoAnotherSlotSwapsThemAndBackSaves()
        {
            sc_gamecontrol gc = Play.Start();
            Play.Click("Shop and profile");
            Play.Click("Inventory");
            Assert.Equal(23, gc.gamestate);
            // From slot 0 to slot 6, which was empty: the item moves.
            Play.Drag(536, 280, 651, 315);
            Assert.Equal(new[] { -1, 8, -1, -1, -1, -1, 0 }, gc.invent.Take(7));
            // From slot 1 onto slot 6, which now holds 0: the two swap.
            Play.Drag(536, 315, 651, 315);
            Assert.Equal(new[] { -1, 0, -1, -1, -1, -1, 8 }, gc.invent.Take(7));
            Assert.Equal(-1, gc.onmouse);
            // The saved key still holds the old -1 until Back saves.
            Assert.Equal(-1, PlayerPrefs.GetInt("ZB_v001_invent6", 0));
            Play.Click("Back");
            Assert.Equal(19, gc.gamestate);
            Assert.Equal(8, PlayerPrefs.GetInt("ZB_v001_invent6", 0));
        }
    }
}
