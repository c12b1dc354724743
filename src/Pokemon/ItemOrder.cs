/*
 * Plain record for an item order with ids, fee, nullable pay and time.
 */
namespace Pokemon
{
    using System;

    public class ItemOrder
    {
        public string id;
        public int itemId;
        public int fee;
        public int? pay;
        public int sid;
        public DateTime time;
        public int uid;
    }

}
