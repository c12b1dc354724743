// Stands in for the game's data storage service (its client library, namespace Backend): the
// records that the storage hands to the game and the notifications it sends back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Backend
{
    /// <summary>A stored player: the t_player row (info) and the t_player_storage columns (extra).</summary>
    public class PlayerData
    {
        public Game.PlayerKey id;
        public PlayerInfoData info;
        public Dictionary<string, string> extra;
    }

    /// <summary>The columns of t_player besides sid and pid.</summary>
    public class PlayerInfoData
    {
        public string name;
        public string icon;
        public int gender;
        public int level;
        public int exp;
        public int gem;
        public int money;
        public int recharge;
        public int fight;
        public int vipExp;
        public long energy;
        public DateTime lastActive;
        public DateTime vipExpired;
        public DateTime lastResetTime;
        public int n0;
        public int n1;
        public int n2;
        public int n3;
        public int n4;
    }

    /// <summary>A recharge order, a row of t_player_recharge.</summary>
    public class OrderItem
    {
        public int id;
        public int sid;
        public int pid;
        public int platform;
        public string orderid;
        public int goodsid;
        public int money;
        public int adddiamond;
        public int state;
        public int phoneType;
        public DateTime time;

        public OrderItem() { }
        /// <summary>The order id of the Recharge command; its goods is the recharge table row (TRecharge) whose price is money.</summary>
        public OrderItem(int id, int money, int adddiamond)
        {
            this.id = id; this.money = money; this.adddiamond = adddiamond;
            var goods = Pokemon.GameTables.TRechargeTbl.FirstOrDefault(e => (int)e.price == money);
            if (goods != null) goodsid = goods.id;
        }
    }

    /// <summary>A row of t_activities.</summary>
    public class ActivityData
    {
        public int id;
        public int sid;
        public int type;
        public string name;
        public string content;
        public DateTime start;
        public DateTime end;
        public int sort;
        public int p0;
        public int state;
        public int modify;
    }

    /// <summary>A row of t_mute_words.</summary>
    public class MuteWordData
    {
        public string keyword;
        public int time;
        public int state;
    }

    /// <summary>A stored mail (t_mail) as LoadPlayerMails returns it.</summary>
    public class MailData
    {
        public int id;
        public string sender;
        public string title;
        public string detail;
        public string items;
        public DateTime time;
    }

    /// <summary>What the data storage tells the game server.</summary>
    public interface IDataStorageNotify
    {
        void OnLoadActivePlayers(List<PlayerData> players);
        void OnPlayerMail(long playerKey);
        void OnPlayersMail(List<long> playerKeys);
        void OnPlayerRecharge(List<OrderItem> orders);
        void OnPlunder(PlayerData player, int money, long target);
        void OnSystemNotices(List<Pokemon.SystemNoticeData> notices);
        void OnUpdatePlayerRankItemValue(int sid, int pid, int type, int value);
        void OnActivities(List<ActivityData> newActivities, List<ActivityData> currentActivities, List<ActivityData> endedActivities);
    }
}
