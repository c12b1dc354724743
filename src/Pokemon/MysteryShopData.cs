/*
 * Holds a player's mystery shop state: refresh count, last time and item list. Info projects this
 * state into a new MysteryShopInfo on every read. Each item is wrapped with its position in the
 * list as its index.
 */
using Game;
using System.Collections.Generic;
using System;

namespace Pokemon
{
    [CsBean]
    public class MysteryShopData
    {
        public int freshCount = 0;
        public DateTime last = DateTime.Now;
        public List<Item> items = new List<Item>();
        public MysteryShopInfo Info
        {
            get
            {
                var retInfo = new MysteryShopInfo();
                retInfo.freshCount = freshCount;
                retInfo.last = last;
                var len = items.Count;
                retInfo.items = new List<MysteryShopItem>(len);
                for (int i = 0; i < len; i++)
                {
                    // index is the item's list position at read time, so reordering items changes
                    // it.
                    retInfo.items.Add(new MysteryShopItem() { index = i, item = items[i] });
                }
                return retInfo;
            }
        }
    }
}
