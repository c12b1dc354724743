/*
 * Plain record for one shop entry: id, text fields, prices, vip level and reward string.
 */
namespace Pokemon
{
    public class ShopItemData
    {
        public string code1758;
        public string desc;
        public int gem;
        public int id;
        public string noticeContent;
        public int price;
        public string rewards;
        public string title;
        public int vip;
    }

}
