/*
 * Handles a player's friend and guild actions: a recommended-friend list with a cooldown, removing
 * friends on both sides, choosing an assist elf or assist friend, and the guild lifecycle (create,
 * join, approve, quit, dissolve, appoint). It also covers shard-wish donations between members,
 * building donations paid in items, gold or gems, guild text settings, and guild boss calls. Most
 * guild methods follow one path: read this.Guild, stop if it is null, find this player's
 * GuildMember, check its position where needed, then hand off to the Guild object. State changes
 * are saved right away through UpdateTeam, UpdateExts, SaveGuild, SaveGuildData or member.Save.
 * Other players are changed or notified only when HasPlayer finds them, using GetPlayer and
 * IGameNotifyProxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EasyGame;
using Game;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        /// <summary>
        /// A non-empty _friendNotices is returned at once, with no cooldown check. Otherwise the
        /// call returns null until friendCommendCD seconds have passed since ext.lastCommend; with
        /// a 300-second cooldown and a refresh 100 seconds ago, the result is null. When the wait
        /// is over, the list is reloaded.
        /// </summary>
        public async Task<FriendCommentRet> RefreshCommendFriends()
        {
            var ret = new FriendCommentRet();
            var ext = Ext;
            if (_friendNotices.Count != 0)
            {
                ret.commends = _friendNotices;
                ret.lastCommend = ext.lastCommend;
                return ret;
            }

            // TotalSeconds is a double, so the wait is compared at sub-second precision against
            // the table constant.
            if ((DateTime.Now - ext.lastCommend).TotalSeconds < GameTables.Constant.friendCommendCD)
            {
                return null;
            }

            // lastCommend is set and saved before the await. A second call made while
            // LoadCommendFriends is still running then finds the cooldown active and returns null
            // instead of starting another load.
            ext.lastCommend = DateTime.Now;
            UpdateExts(true);
            ret.commends = await LoadCommendFriends();
            ret.lastCommend = ext.lastCommend;
            return ret;
        }
        /// <summary>
        /// 忽略推荐列表中的玩家
        /// </summary>
        /// <param name="fkey"></param>
        public void IgnoreFriendNotice(Game.PlayerKey fkey)
        {
            // The notice is removed from the in-memory list first and then deleted from storage.
            // PlayerKey equality decides which entries match, and all matching entries are
            // removed.
            _friendNotices.RemoveAll(f => f.key == fkey);
            Game.VeldaTec.DataStorage.DeleteFriendNotice((long)base.Key, (long)fkey);
        }

        public void RemoveFriend(Game.PlayerKey fkey)
        {
            // A friend entry matches when both sid and pid equal the removed key. The casts line
            // the key's fields up with the stored int and long fields.
            _friends.RemoveAll(f => f.sid == (int)fkey.sid && f.pid == (long)fkey.pid);

            var team = _team;
            // If the removed friend was this player's assist friend, the assist key is set to zero
            // on both fields and the team is saved, so the team no longer refers to a removed
            // friend.
            if (team.assistFriend.sid == fkey.sid && team.assistFriend.pid == fkey.pid)
            {
                team.assistFriend.sid = 0;
                team.assistFriend.pid = 0;
                UpdateTeam(true);
            }
            var fid = (long)fkey;
            PokemonPlayer player = null;
            // The other side is changed in memory only if that player is loaded in this process.
            // Their own friend list and assist friend are cleared in the same way, using this
            // player's Key.
            if (HasPlayer(fid))
            {
                player = GetPlayer(fid);
                player._friends.RemoveAll(f => f.sid == (int)Key.sid && f.pid == (long)Key.pid);
                var pTeam = player._team;
                if (pTeam.assistFriend.sid == Key.sid && pTeam.assistFriend.pid == Key.pid)
                {
                    pTeam.assistFriend.sid = 0;
                    pTeam.assistFriend.pid = 0;
                    player.UpdateTeam(true);
                }
            }
            // The relation is deleted in storage in both directions, whether or not the other
            // player is online. An offline player therefore also loses the relation.
            Game.VeldaTec.DataStorage.DeleteFriendRelation((long)Key, (long)fkey);
            Game.VeldaTec.DataStorage.DeleteFriendRelation((long)fkey, (long)Key);
            // player is non-null only when the other player was found loaded above, so only that
            // case gets the lose-friend notification.
            if (player != null)
                IGameNotifyProxy.OnLoseFriend(player.Connection, new Game.PlayerKey(Key.sid, Key.pid));
        }

        public bool SetAssist(int id)
        {
            // The assist elf must be one this player owns; an unknown id leaves the team unchanged
            // and returns false.
            if (GetElfById(id) == null)
            {
                return false;
            }
            _team.assist = id;
            UpdateTeam(true);
            return true;
        }

        public bool SetAssistFriend(Game.PlayerKey fkey)
        {
            // Only a key already in _friends can become the assist friend; a non-friend key
            // returns false without saving.
            if (_friends.FindIndex(f => f.sid == (int)fkey.sid && f.pid == (long)fkey.pid) == -1)
            {
                return false;
            }
            _team.assistFriend = fkey;
            UpdateTeam(true);
            return true;
        }

        public void GMHelped()
        {
            // The counter is raised and saved before any limit check, so the checks below only log
            // errors and change nothing.
            _battleProgress.gmHelped++;
            UpdateBattleProgress(true);
            // The day of the month (1 to 31) indexes the GM好友帮助 table at day - 1. Day 5 reads
            // entry [4]. A day beyond the table's length logs an error instead of indexing past
            // the end.
            var day = DateTime.Now.Day;
            if (day > GameTables.GM好友帮助.Count)
            {
                Log.Error("GMHelped:day:{0},count:{1},sid:{2},pid:{3}", day, GameTables.GM好友帮助.Count, Key.sid, Key.pid);
                return;
            }
            var limit = GameTables.GM好友帮助[day - 1];
            if (_battleProgress.gmHelped > limit.count)
            {
                Log.Error("GMHelped:count:{0},sid:{1},pid:{2}", _battleProgress.gmHelped, Key.sid, Key.pid);
                return;
            }
        }
        #region NewPoint***************************** 2016年4月8日11:48:50
        #region 公会系统

        /// <summary>
        /// Creates the guild.
        /// </summary>
        /// <param name="icon">Icon.</param>
        /// <param name="buildingType">Building type.</param>
        /// <param name="name">Name.</param>
        public async Task<GuildBaseInfo> CreateGuild(int icon, GuildBuildingType buildingType, string name)
        {
            // Three preconditions come first: level at least figureLV, no current guild, and
            // enough gems for guildCreatePrice. Any failure returns null before anything changes.
            if (Info.level < GameTables.Constant.figureLV) return null;
            if (this.Guild != null) return null;
            if (!CheckGem(GameTables.Constant.guildCreatePrice))
                return null;

            var guild = await Pokemon.Guild.CreateGuild(this, icon, buildingType, name);

            // Gems are spent only after Guild.CreateGuild returns a guild, so a failed creation
            // costs the player nothing.
            if (guild == null) return null;

            SpendGem(GameTables.Constant.guildCreatePrice, "创建公会", "创建公会", 1, OperationType.创建公会, MakeGet(guild.info.id, 1));
            OpLog("加入公会", JSON.Serialize(new { title = "创建" }), JSON.Serialize(new { guildId = guild.info.id, fkey = (long)Key }));
            // Creating a guild can advance 历史 (history) quests, so that category's progress is
            // refreshed after the cost is paid and the log entry written.
            UpdateQuestProgress(QuestCategory.历史, false, true);
            return guild.ToGuildBaseInfo();
        }

        /// <summary>
        /// Dissoves the guild.
        /// 新)
        /// </summary>
        public void Dissolve()
        {
            // Only the guild master can dissolve the guild. Every other case (no guild, not listed
            // as a member, lower position) returns quietly with no result.
            var guild = this.Guild;
            if (guild == null)
            {
                return;
            }

            var member = guild.GetMember(Key);
            if (member == null)
            {
                return;
            }

            if (member.info.position != GuildPositionType.Master)
            {
                return;
            }

            Pokemon.Guild.DissoveGuild(guild);
        }

        public bool ApplyJoinGuild(int id)
        {
            if (Info.level < GameTables.Constant.figureLV) return false;
            if (this.Guild != null) return false;
            GuildMember mem = null;
            // When this player is found in the global TotalMembers registry, its time stamp is
            // refreshed even if the application is then refused. A non-zero guildId there blocks
            // the application even when this.Guild is null.
            if (Pokemon.Guild.TotalMembers.TryGetValue(Key, out mem))
            {
                mem.info.time = DateTime.Now;
                if (mem.info.guildId != 0) return false;
            }

            var guild = Pokemon.Guild.GetGuild(id);
            if (guild == null) return false;

            // The operation log is written whatever the guild's ApplyJoinGuild returned, so
            // refused applications are logged as well.
            var ret = guild.ApplyJoinGuild(Info);
            OpLog("申请加入公会", JSON.Serialize(new { }), JSON.Serialize(new { guildId = guild.info.id }));
            return ret;
        }

        public async Task<bool> ApproveJoinGuild(Game.PlayerKey key, bool approve)
        {
            var guild = Guild;
            if (guild == null)
            {
                return false;
            }

            var self = guild.GetMember(Key);
            if (self == null) return false;
            // Only Master and Vice may approve or reject applicants. The caller's Key is passed
            // along with the applicant key and the approve flag.
            if (self.info.position != GuildPositionType.Master && self.info.position != GuildPositionType.Vice)
            {
                return false;
            }

            return await guild.ApproveJoinGuild(key, approve, Key);
        }

        public void QuitGuild()
        {
            var guild = this.Guild;
            if (guild == null)
            {
                return;
            }

            // Leaving is handled by the guild's QuitGuild. This method only checks that the player
            // has a guild.
            guild.QuitGuild(Key);
        }

        public GuildBaseInfo GetGuildBaseInfo()
        {
            var guild = this.Guild;
            // Returns null when the player has no guild; otherwise it returns a fresh
            // GuildBaseInfo built from the guild.
            if (guild == null) return null;

            return guild.ToGuildBaseInfo();
        }

        /// <summary>
        /// InitDonate
        ///  捐献了碎片
        /// </summary>
        /// <returns></returns>
        public bool InitDonate(Item donateItem)
        {
            // Opens a shard wish. The player asks for donateItem, which other members can meet
            // through DonateOther. It is limited to one request per isRefreshDonate cycle, and
            // RefreshDonateLimit resets that flag to 0.
            var guild = this.Guild;
            if (guild == null)
            {
                Log.Warning("不在公会");
                return false;
            }

            var selfId = (long)Key;
            var member = guild.GetMember(selfId);
            if (member == null)
            {
                Log.Error("玩家在公会[{0}],公会却没有该成员[{1}]", guild.info.id, selfId);
                return false;
            }

            if (member.info.isRefreshDonate == 1)
            {
                Log.Warning("今日已进行捐赠申请");
                return false;
            }

            // The guild's donate list is created on first use, and any earlier request by this
            // player is removed before the new one is built.
            if (guild.info.donate == null) guild.info.donate = new List<GuildDonate>();
            var donate = guild.info.donate.FirstOrDefault(e => (long)e.player == (long)Key);
            if (donate != null)
            {
                guild.info.donate.Remove(donate);
            }
            var donateInfo = new GuildDonate { player = new Game.PlayerKey { sid = Key.sid, pid = Key.pid }, demandItem = donateItem };

            //表数据
            var tinfo = GameTables.GetTDonate(donateItem.type);
            // The shard type must be in the wish table; its rarity picks the request's limit
            // below.
            if (tinfo == null)
            {
                Log.Warning("碎片祈愿表不存在碎片:{0}", donateItem.type);
                return false;
            }
            // DonateLimit is one separator-split string with one value per rarity. Rarity 2 reads
            // the second field. The parsed number becomes quantity, the count of donations the
            // request can still take.
            var items = GameTables.Constant.DonateLimit.Split(GameTables.itemSeparator1);
            donateInfo.quantity = int.Parse(items[tinfo.rarity - 1]);
            donateInfo.startTime = DateTime.Now;
            guild.info.donate.Add(donateInfo);
            // The flag is set and the guild saved before the owner is notified, so a repeat call
            // in the same cycle is refused at the isRefreshDonate check.
            member.info.isRefreshDonate = 1;
            guild.SaveGuild();
            IGameNotifyProxy.OnDonateInfo(Connection, donateInfo);

            //发消息,先删原有消息，再添加
            _cachedMessages.Remove(_cachedMessages.FirstOrDefault(e => e.id == guild.info.id && e.sender.id == Key && e.type == 1));
            // Before this message is cached, any older type-1 message from this player for this
            // guild is removed. List.Remove ignores the null that FirstOrDefault gives when there
            // is none. DonateOther later finds this message by the same id, sender and type.
            var msg = new Message
            {
                id = guild.info.id
                    , sender = Info
                    , content = JSON.Serialize(donateInfo)
                    , time = DateTime.Now
                    , type = 1
            };

            AddCacheMessage(msg);

            // The message is multicast to the ID of every entry in _players, not only to guild
            // members.
            IGameNotifyProxy.OnMessage(
                Backend.User.Multicast(_players.Values.Select(p => p.ID).ToList()),
                8,
                msg);
            return true;
        }
        /// <summary>
        /// 刷新每日捐赠限制
        /// </summary>
        public void RefreshDonateLimit()
        {
            // Clears isRefreshDonate so InitDonate can be called again. It changes nothing when
            // the player has no guild or is not listed as a member.
            var guild = this.Guild;
            if (guild == null)
            {
                Log.Warning("没加入公会");
                return;
            }
            var selfId = (long)Key;
            var member = guild.GetMember(selfId);
            if (member == null)
            {
                Log.Error("玩家在公会[{0}],公会却没有该成员[{1}]", guild.info.id, selfId);
                return;
            }
            member.info.isRefreshDonate = 0;
            guild.SaveGuild();
        }

        /// <summary>
        /// DonateOther
        /// 捐赠碎片给他人
        /// </summary>
        /// <returns>The other.</returns>
        /// <param name="playerKey">Player key.</param>
        public async Task<GetMailItemRet> DonateOther(Game.PlayerKey playerKey, Item donateItem)
        {
            // Meets another member's shard wish. The donor pays with the shard and gets a
            // rarity-based reward; the recipient gets the shard by system mail. The request's
            // remaining quantity, its cached message and the online members' views are then
            // updated.
            var guild = this.Guild;
            if (guild == null)
            {
                Log.Warning("没加入公会");
                return null;
            }
            var donateInfo = guild.info.donate == null ? null : guild.info.donate.FirstOrDefault(e => (long)e.player == (long)playerKey);
            if (donateInfo == null)
            {
                Log.Warning("不存在该碎片捐赠");
                return null;
            }
            // A request at quantity 0 or below cannot take more donations, even if it is still in
            // the list.
            if (donateInfo.quantity <= 0)
            {
                Log.Warning("该捐赠获得碎片数量已到上限");
                return null;
            }

            //扣自己东西
            if (!CheckAnything(donateItem.type, donateItem.count))
            {
                Log.Warning("碎片不足，无法捐献");
                return null;
            }

            //发给别人东西,更改donateInfo
            if (donateInfo.donatePlayer == null) donateInfo.donatePlayer = new List<Game.PlayerKey>();
            // The donor is recorded and quantity reduced before the reward lookup. A request at 1
            // therefore drops to 0 here and is removed further down.
            var py = new Game.PlayerKey { sid = Key.sid, pid = Key.pid };
            donateInfo.donatePlayer.Add(py);
            donateInfo.quantity--;
            //表数据
            var items = GameTables.Constant.DonateReward.Split(GameTables.itemSeparator1);
            // The donated item's rarity selects a field of DonateReward, in the same way as
            // DonateLimit in InitDonate. The reward is an item of type 7 with that count.
            var tinfo = GameTables.GetTDonate(donateItem.type);
            if (tinfo == null)
            {
                Log.Error("碎片祈愿表不存在碎片:{0}", donateItem.type);
                return null;
            }
            int getItemCount = int.Parse(items[tinfo.rarity - 1]);
            Item getItem = new Item() { type = 7, count = getItemCount };
            GetMailItemRet ret = new GetMailItemRet();
            // The shard is spent first and the reward is then added into ret by reference; ret is
            // what the caller gets back.
            SpendAnything(donateItem.type, donateItem.count, "碎片祈愿", "", 1, OperationType.公会碎片祈愿, MakeGet(7, getItemCount));
            GetReward(ref ret, getItem, "公会碎片祈愿");
            //邮件祝贺
            var itemInfo = GameTables.GetItemClassData(donateItem.type);
            if (itemInfo == null)
            {
                Log.Error("道具表没有这个道具ID:{0}", donateItem.type);
                return null;
            }
            var title = "碎片祈愿";
            string detail = string.Format("玩家:{0} 向你捐赠了一个:{1}", Info.name, itemInfo.name);
            // The shard is sent to the recipient by system mail as the attachment string
            // "type;count", for example "1203;1" for one item of type 1203.
            SendSystemMail(playerKey, title, detail, donateItem.type + ";" + donateItem.count);
            //完成
            if (donateInfo.quantity <= 0) guild.info.donate.Remove(donateInfo);
            // The recipient's request leaves the guild list once its quantity reaches zero, before
            // items and guild data are saved.
            UpdateItems(true);
            guild.SaveGuild();

            // The cached wish message holds the GuildDonate serialized as JSON. It is parsed, its
            // quantity is reduced and it is written back, so its displayed count matches the real
            // request.
            var msg = _cachedMessages.FirstOrDefault(e => e.id == guild.info.id && e.sender.id == playerKey && e.type == 1);
            if (msg != null)
            {
                GuildDonate msgContent = JSON.Parse<GuildDonate>(msg.content);
                msgContent.quantity--;
                msg.content = JSON.Serialize(msgContent);
            }
				//碎片祈福成员信息
				foreach (var member in guild.MemberList){
					// Every online guild member gets the updated donation state; offline members
					// are skipped.
					if (!HasPlayer (member))
						{
							continue;
					}
					else 
						{
		                    var player = GetPlayer(member);
							IGameNotifyProxy.OnDonateInfo (player.Connection, donateInfo);
						}
				}
            return ret;
        }

        public List<PlayerInfo> GetGuildApplicationList()
        {
            var guild = this.Guild;
            if (guild == null)
            {
                Log.Warning("不在公会");
                return null;
            }

            var selfId = (long)Key;
            var member = guild.GetMember(selfId);
            if (member == null)
            {
                Log.Error("玩家在公会[{0}], 公会却没有该成员[{1}]", guild.info.id, selfId);
                return null;
            }

            // Only Master and Vice may read applications.
            if (member.info.position != GuildPositionType.Master && member.info.position != GuildPositionType.Vice)
            {
                Log.Warning("权限不足");
                return null;
            }
            bool hasFix = false;
            var list = guild.info.applicationList;
            GuildMember mem = null;
            // The loop walks backwards so RemoveAt(i) does not shift entries that have not been
            // checked yet. An applicant is removed when TotalMembers shows they already have a
            // non-zero guildId.
            for (var i = list.Count - 1; i >= 0; i--)
            {
                var n = list[i];
                if (Pokemon.Guild.TotalMembers.TryGetValue(n.id, out mem))
                {
                    if (mem.info.guildId != 0)
                    {
                        list.RemoveAt(i);
                        hasFix = true;
                    }
                }
            }
            // Guild data is saved only when an entry was removed. The returned list is the guild's
            // own applicationList object, not a copy.
            if (hasFix) guild.SaveGuildData();
            return guild.info.applicationList;
        }

        public List<Message> GetGuildMessageList()
        {
            var guild = this.Guild;
            if (guild == null)
            {
                return null;
            }

            // The guild's own message list is returned directly, so changes made by the caller
            // reach guild state.
            return guild.info.messageList;
        }

        public List<GuildJournal> GetGuildJournal()
        {
            var guild = this.Guild;
            if (guild == null)
            {
                return null;
            }

            return guild.info.journalList;
        }
        /// <summary>
        /// donate booty
        /// 捐献道具
        /// level-- attr-- booty--
        /// </summary>
        /// <param name="buildingType"></param>
        /// <returns></returns>
        bool DonateBooty(GuildBuildingType buildingType, GuildMember member, Guild guild)
        {
            // Each member keeps one counter per building type in bootyBuilding. A first donation
            // adds an entry at 0, and the cap check is skipped because 0 is under the cap. With
            // guildItemCount 3, an entry already at 3 returns false.
            var booty = member.info.bootyBuilding.FirstOrDefault(e => e.type == (int)buildingType);
            if (booty == null)
            {
                booty = new Item { type = (int)buildingType, count = 0 };
                member.info.bootyBuilding.Add(booty);
            }
            else
            {
                if (booty.count >= GameTables.Constant.guildItemCount) return false;
            }

            // Item stock is checked before any change. Building degree and contribution are raised
            // next, then the counter, and only then is the item spent. Member and guild are both
            // saved.
            if (!CheckItem(GameTables.Constant.guildItemId, GameTables.Constant.guildItemCost)) return false;
            var info = guild.GetGuildBuilding(buildingType);
            info.degree += GameTables.Constant.guildItemDegree;

            AddGuildContribution(GameTables.Constant.guildItemReward, "道具捐献", false);
            booty.count++;
            SpendItem(GameTables.Constant.guildItemId, GameTables.Constant.guildItemCost, "道具捐献", OperationType.道具捐献建筑, MakeGet((int)buildingType, 1), true);
            member.Save();
            guild.SaveGuildData();
            return true;
        }
        /// <summary>
        /// donate gold
        /// 捐献金币
        /// level-- attr-- booty--
        /// </summary>
        /// <param name="buildingType"></param>
        /// <returns></returns>
        bool DonateGold(GuildBuildingType buildingType, GuildMember member, Guild guild)
        {
            // Same steps as DonateBooty, but it uses the goldBuilding counters capped by
            // guildGoldCount, costs guildGoldCost money, and adds guildGoldDegree and
            // guildGoldReward.
            var gold = member.info.goldBuilding.FirstOrDefault(e => e.type == (int)buildingType);
            if (gold == null)
            {
                gold = new Item { type = (int)buildingType, count = 0 };
                member.info.goldBuilding.Add(gold);
            }
            else
            {
                if (gold.count >= GameTables.Constant.guildGoldCount) return false;
            }

            if (!CheckMoney(GameTables.Constant.guildGoldCost)) return false;
            var info = guild.GetGuildBuilding(buildingType);
            info.degree += GameTables.Constant.guildGoldDegree;

            AddGuildContribution(GameTables.Constant.guildGoldReward, "金币捐献", false);
            gold.count++;
            SpendMoney(GameTables.Constant.guildGoldCost, "金币捐献", OperationType.金币捐献建筑, MakeGet((int)buildingType, 1));
            member.Save();
            guild.SaveGuildData();
            return true;
        }
        /// <summary>
        /// donate gem
        /// 捐献钻石
        /// level-- attr-- booty--
        /// </summary>
        /// <param name="buildingType"></param>
        /// <returns></returns>
        bool DonateGem(GuildBuildingType buildingType, GuildMember member, Guild guild)
        {
            // Same steps again with the gemBuilding counters capped by guilddiamondMax. It costs
            // guildDiamondCost gems and adds guildDiamondDegree and guildDiamondReward.
            var gem = member.info.gemBuilding.FirstOrDefault(e => e.type == (int)buildingType);
            if (gem == null)
            {
                gem = new Item { type = (int)buildingType, count = 0 };
                member.info.gemBuilding.Add(gem);
            }
            else
            {
                if (gem.count >= GameTables.Constant.guilddiamondMax) return false;
            }

            if (!CheckGem(GameTables.Constant.guildDiamondCost)) return false;
            var info = guild.GetGuildBuilding(buildingType);
            info.degree += GameTables.Constant.guildDiamondDegree;

            AddGuildContribution(GameTables.Constant.guildDiamondReward, "钻石捐献", false);
            gem.count++;
            SpendGem(GameTables.Constant.guildDiamondCost, "钻石捐献", "钻石捐献", 1, OperationType.钻石捐献建筑, MakeGet((int)buildingType, 1));
            member.Save();
            guild.SaveGuildData();
            return true;
        }
        public bool Donate(GuildBuildingType buildingType, DonateType donateType)
        {
            var guild = this.Guild;
            if (guild == null)
            {
                return false;
            }

            var member = guild.GetMember(Key);
            if (member == null)
            {
                Log.Error("Donate: unknown error, self");//this is a error
                return false;
            }

            bool result = false;
            // The donation type picks the helper; an unknown type leaves result false, so nothing
            // changes.
            switch (donateType)
            {
                case DonateType.道具:
                    result = DonateBooty(buildingType, member, guild);
                    break;
                case DonateType.金币:
                    result = DonateGold(buildingType, member, guild);
                    break;
                case DonateType.钻石:
                    result = DonateGem(buildingType, member, guild);
                    break;
                default:
                    break;
            }
            // After a successful donation, the total, weekly and daily donate counters each rise
            // by one and all three quest categories are refreshed. While a BuildingDegree open
            // competition runs for this server, the guild's competition degree is also updated.
            if (result)
            {
                var p = _questProgress;
                p.donateCount++;
                p.wDonateCount++;
                p.dailyDonateCount++;
                UpdateQuestProgress(QuestCategory.每日, false, true);
                UpdateQuestProgress(QuestCategory.周常, false, true);
                UpdateQuestProgress(QuestCategory.历史, false, true);
                UpdateQuestProgress(true);
                if (HasOpenCompetition(Key.sid, OpenCompetitionType.BuildingDegree, DateTime.Now))
                    guild.UpdateOpenCompetionBuildingDegree();
            }
            return result;
        }

        public List<GuildMemberInfo> GetGuildMemberList()
        {
            var guild = Guild;
            if (guild == null)
            {
                return null;
            }

            // Each GuildMember is mapped to a new GuildMemberInfo, so the caller gets a fresh
            // list.
            return guild.Members.Select(m => m.ToGuildMemberInfo()).ToList();
        }

        public void LeaveMessage(string content)
        {
            var guild = this.Guild;
            if (guild == null)
            {
                return;
            }

            var selfId = Key;
            var member = guild.GetMember(selfId);
            if (member == null)
            {
                return;
            }
            // Any member can leave a message whatever their position; non-members are ignored
            // quietly.
            guild.LeaveMessage(Info, content);
        }

        public void SetNotice(string notice)
        {
            var guild = this.Guild;
            if (guild == null)
            {
                return;
            }

            var selfId = Key;
            var member = guild.GetMember(selfId);
            if (member == null)
            {
                return;
            }
            // Only the master can change the notice; other calls return with no result.
            if (member.info.position != GuildPositionType.Master)
            {
                return;
            }

            guild.SetNotice(notice);
        }

        public void SetDeclaration(string dec)
        {
            var guild = this.Guild;
            if (guild == null)
            {
                return;
            }

            var selfId = Key;
            var member = guild.GetMember(selfId);
            if (member == null)
            {
                return;
            }
            // Only the master can change the declaration.
            if (member.info.position != GuildPositionType.Master)
            {
                return;
            }

            guild.SetDeclaration(dec);
        }

        public void SetGuildIcon(int icon)
        {
            var guild = this.Guild;
            if (guild == null)
            {
                return;
            }

            var selfId = Key;
            var member = guild.GetMember(selfId);
            if (member == null)
            {
                return;
            }
            // Only the master can change the icon.
            if (member.info.position != GuildPositionType.Master)
            {
                return;
            }

            guild.SetIcon(icon);
        }

        public List<GuildBaseInfo> GetGuildList()
        {
            var infos = new List<GuildBaseInfo>();
            // The guild registry values are copied to an array first, and the loop then builds one
            // base-info entry per guild.
            var gs = Pokemon.Guild.Guilds.Values.ToArray();
            for (int i = 0, m = gs.Length; i < m; i++)
            {
                infos.Add(gs[i].ToGuildBaseInfo());
            }
            return infos;
        }

        public GuildBaseInfo QueryGuildInfo(int guildId)
        {
            // Looks up any guild by id, whether or not the player belongs to it; an unknown id
            // gives null.
            var guild = Pokemon.Guild.GetGuild(guildId);
            if (guild == null) return null;
            else return guild.ToGuildBaseInfo();
        }

        public bool Appoint(Game.PlayerKey pk, GuildPositionType position)
        {
            // The names are crossed here: id holds this player's key and selfId holds the target's
            // key. Appointing yourself returns false.
            var id = (long)Key;
            var selfId = (long)pk;
            if (selfId == id)
            {
                return false;
            }

            var guild = Guild;
            if (guild == null)
            {
                return false;
            }
            // guild.Apoint gets the caller's key first and the target's second. On success, the
            // target is told of the new position only if they are loaded in this process.
            var ret = guild.Apoint(id, selfId, position);
            if (ret && HasPlayer(selfId))
            {
                var player = GetPlayer(selfId);
                IGameNotifyProxy.OnPositionChange(player.Connection, position);
            }

            return ret;
        }
        #endregion
        #endregion

        #region 公会boss
        public GuildBossInfo OpenGuildBoss(int id)
        {
            var guild = Guild;
            if (guild == null)
            {
                Log.Error("OpenGuildBoss:no guild");
                return null;
            }
            // The player, its id and its info are passed to the guild, which builds the boss
            // state.
            return guild.OpenGuildBoss(this, id, Info);
        }

        public bool BuyGuildBossCount()
        {
            var guild = Guild;
            if (guild == null)
            {
                Log.Error("BuyGuildBossCount:no guild");
                return false;
            }
            var member = guild.GetMember(Key);
            if (member == null)
            {
                Log.Error("BuyGuildBossCount:no member");
                return false;
            }
            // The price rises in steps with each purchase: guildBossPrice plus guildBossAddPrice
            // times the purchases so far. With a base of 50, a step of 10 and 2 earlier purchases,
            // it costs 70 gems.
            var cost = GameTables.Constant.guildBossPrice;
            cost += GameTables.Constant.guildBossAddPrice * _activityInfo.ext.guildBossBuyCount;
            if (!CheckGem(cost))
            {
                Log.Warning("BuyGuildBossCount:not enough diamond:{0}/{1}", cost, Info.gem);
                return false;
            }

            // MakeGet records the purchase count from before this purchase, because the counter is
            // raised only after SpendGem. The member's boss count and the purchase counter are
            // then both saved.
            SpendGem(cost, "购买公会BOSS挑战", "购买公会BOSS挑战", 1, OperationType.购买公会BOSS挑战, MakeGet(_activityInfo.ext.guildBossBuyCount, 1));
            member.info.bossCount++;
            _activityInfo.ext.guildBossBuyCount++;
            UpdateGuildBossBuyCount(true);
            member.Save();
            return true;
        }

        public async Task<GetRankListRet> GetGuildBossRank(Game.PlayerKey pk, int bossId)
        {
            var guild = Guild;
            if (guild == null)
            {
                Log.Error("GetGuildBossRank:no guild");
                return null;
            }
            var ret = new GetRankListRet();
            ret.ranks = guild.GetGuildBossRank(Key, pk, bossId);
            // A null rank list from the guild is passed on as null. For a non-empty list, the
            // detail of the first-ranked player is loaded for ret.first.
            if (ret.ranks == null) return null;
            if (ret.ranks.Count != 0)
            {
                ret.first = await QueryPlayerDetail(ret.ranks[0].info.id);
            }
            return ret;
        }

        public List<GuildBossInfo> GetGuildBossList()
        {
            var guild = Guild;
            if (guild == null)
            {
                Log.Error("GetGuildBossList:no guild");
                return null;
            }
            return guild.GetGuildBossList();
        }

        public bool SendGuildBossReward(int bossId)
        {
            var guild = Guild;
            if (guild == null)
            {
                Log.Error("SendGuildBossReward:no guild");
                return false;
            }
            // The guild decides whether this player's reward for bossId can be sent; this method
            // only checks that the player has a guild.
            return guild.SendGuildBossReward(Key, bossId);
        }

        public LeavePokemonInfo LeavePokemon(int id)
        {
            // The elf must be owned and present in the elf table, and the player must be in a
            // guild. The elf's attribute from the table goes to the guild together with its id.
            var pm = GetElfById(id);
            if (pm == null)
            {
                return null;
            }
            var tinfo = GameTables.GetTElf(pm.Data.type, null);
            if (tinfo == null)
            {
                return null;
            }
            var guild = Guild;
            if (guild == null)
            {
                Log.Error("LeavePokemon:no guild");
                return null;
            }
            return guild.LeavePokemon(this, Key, tinfo.attribute, id);
        }
        #endregion
    }
}
