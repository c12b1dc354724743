/*
 * VeldaTec answers every IGameServiceImpl request in this file by handing it to the PokemonPlayer
 * passed in as the first argument, so the game rules and stored state live on that player rather
 * than here. The requests cover equipment, wings and orna, roles and titles, PvP and rank PvP,
 * shops, pokemon, friends and assist, tower, ranks, activities, quests, guilds and guild bosses,
 * Fam, gifts, rivals, mining and the mystery shop. None of these members reads or writes fields of
 * VeldaTec itself. The only lookups made outside the player are the per-server activity list and
 * the guild name check, which go through static methods. Results pass back unchanged, except that
 * RebornPokemons returns only one field of the player's result.
 */
using System;
using System.Collections.Generic;
using Backend;
using EasyGame;
using PokemonBackend;
using Pokemon;
using PlayerInfo = Pokemon.PlayerInfo;
using Message = Pokemon.Message;


namespace Game
{
     partial class VeldaTec: GameServiceBase, ICmdLine, IDataStorageNotify, IPokemonCrossServerNotify,IGameServiceImpl
    {
        /// <summary>
        /// Explicit interface implementation: it can be reached only through an IGameServiceImpl
        /// reference, not through a VeldaTec variable. No member here checks for null, so a null
        /// player throws NullReferenceException at the call.
        /// </summary>
        List<Item> IGameServiceImpl.UpgradeBrings(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.UpgradeBrings();
        }

        /// <summary>
        /// The bool comes straight from the player, so any refusal, such as a missing badge or a
        /// lack of materials, is decided there and not here.
        /// </summary>
        bool IGameServiceImpl.UpgradeBadge(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.UpgradeBadge(id);
        }

        /// <summary>
        /// id and count are forwarded in the same order. Whatever PlayerEquip the player returns,
        /// null included, reaches the caller unchanged.
        /// </summary>
        PlayerEquip IGameServiceImpl.UpgradePlayerEquip(PokemonPlayer pokemonPlayer, int id, int count)
        {
            return pokemonPlayer.UpgradePlayerEquip(id, count);
        }

        /// <summary>
        /// The items list is the caller's own object. Any change the player makes to it would be
        /// visible to the caller after the call.
        /// </summary>
        PlayerEquip IGameServiceImpl.EnchantingPlayerEquip(PokemonPlayer pokemonPlayer, int id, List<Item> items)
        {
            return pokemonPlayer.EnchantingPlayerEquip(id, items);
        }

        /// <summary>
        /// Takes the same (id, count) shape as UpgradePlayerEquip but goes to a different player
        /// method, so the two must not be swapped when routing requests.
        /// </summary>
        PlayerEquip IGameServiceImpl.RefinePlayerEquip(PokemonPlayer pokemonPlayer, int id, int count)
        {
            return pokemonPlayer.RefinePlayerEquip(id, count);
        }

        /// <summary>
        /// Equipping a wing reports only success or failure. The upgraded wing state comes from
        /// UpgradeWing, which returns a PlayerOrna.
        /// </summary>
        bool IGameServiceImpl.EquipWing(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.EquipWing(id);
        }

        /// <summary>
        /// Wing upgrades return the same PlayerOrna type as orna upgrades, so callers tell the two
        /// apart by which request they sent.
        /// </summary>
        PlayerOrna IGameServiceImpl.UpgradeWing(PokemonPlayer pokemonPlayer, int id, int count)
        {
            return pokemonPlayer.UpgradeWing(id, count);
        }

        /// <summary>
        /// Same bool-result pattern as EquipWing, applied to orna.
        /// </summary>
        bool IGameServiceImpl.EquipOrna(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.EquipOrna(id);
        }

        /// <summary>
        /// id and count are forwarded in order, and the PlayerOrna result passes through unchanged.
        /// </summary>
        PlayerOrna IGameServiceImpl.UpgradeOrna(PokemonPlayer pokemonPlayer, int id, int count)
        {
            return pokemonPlayer.UpgradeOrna(id, count);
        }

        /// <summary>
        /// BuyRole and SetRole are separate requests. Nothing here makes one wait for the other, so
        /// any rule that a role must be bought before it is set is enforced inside the player.
        /// </summary>
        bool IGameServiceImpl.BuyRole(PokemonPlayer pokemonPlayer, int role)
        {
            return pokemonPlayer.BuyRole(role);
        }

        bool IGameServiceImpl.SetRole(PokemonPlayer pokemonPlayer, int role)
        {
            return pokemonPlayer.SetRole(role);
        }

        /// <summary>
        /// The title id is passed as an int, and the player alone decides whether it is accepted.
        /// </summary>
        bool IGameServiceImpl.SetTitle(PokemonPlayer pokemonPlayer, int title)
        {
            return pokemonPlayer.SetTitle(title);
        }

        /// <summary>
        /// The player's task is returned without await. An exception thrown synchronously by the
        /// player method therefore reaches the caller at the call itself, not inside a task.
        /// SignEnemy behaves differently.
        /// </summary>
        System.Threading.Tasks.Task<List<PvpCompetitorInfo>> IGameServiceImpl.RefreshPvPMatchList(PokemonPlayer pokemonPlayer, bool force, PvpType type)
        {
            return pokemonPlayer.RefreshPvPMatchList(force, type);
        }

        /// <summary>
        /// The PvpType selects which PvP mode's battle count the player buys.
        /// </summary>
        bool IGameServiceImpl.BuyPvPBattleCount(PokemonPlayer pokemonPlayer, PvpType type)
        {
            return pokemonPlayer.BuyPvPBattleCount(type);
        }

        /// <summary>
        /// rivalKey names the opponent, while pokemonPlayer is the one reporting the result. The
        /// outcome flag, the opponent and the mode are forwarded together.
        /// </summary>
        PvpInfo IGameServiceImpl.EndPvPBattle(PokemonPlayer pokemonPlayer, bool win, PlayerKey rivalKey, PvpType type)
        {
            return pokemonPlayer.EndPvPBattle(win, rivalKey, type);
        }

        /// <summary>
        /// This is a pass-through task with no await, the same as the other Task-returning members
        /// except SignEnemy.
        /// </summary>
        System.Threading.Tasks.Task<GetPvPInfoRet> IGameServiceImpl.GetPvPInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetPvPInfo();
        }

        /// <summary>
        /// level is forwarded as given. The player's GetMailItemRet describes what was granted.
        /// </summary>
        GetMailItemRet IGameServiceImpl.BuyVipItem(PokemonPlayer pokemonPlayer, int level)
        {
            return pokemonPlayer.BuyVipItem(level);
        }

        /// <summary>
        /// shop chooses which shop to refresh. The same shop number must be used with BuyShopItem.
        /// </summary>
        ShopInfo IGameServiceImpl.RefreshShop(PokemonPlayer pokemonPlayer, int shop)
        {
            return pokemonPlayer.RefreshShop(shop);
        }

        /// <summary>
        /// Arguments go in (shop, id, count) order, matching the player method's signature.
        /// </summary>
        BuyShopItemResult IGameServiceImpl.BuyShopItem(PokemonPlayer pokemonPlayer, int shop, int id, int count)
        {
            return pokemonPlayer.BuyShopItem(shop, id, count);
        }

        /// <summary>
        /// The ids list is passed as the same object the caller holds, and the returned items come
        /// from the player.
        /// </summary>
        List<Item> IGameServiceImpl.CallbackPokemons(PokemonPlayer pokemonPlayer, List<int> ids)
        {
            return pokemonPlayer.CallbackPokemons(ids);
        }

        /// <summary>
        /// The interface name is plural, but the player method takes a single pmID and reborn type.
        /// Only the gets field of the player's result is returned, and its other fields are
        /// dropped.
        /// </summary>
        GetMailItemRet IGameServiceImpl.RebornPokemons(PokemonPlayer pokemonPlayer, int pmID, int type)
        {
            var a = pokemonPlayer.RebornPokemon(pmID, type);
            // This check is needed because reading gets from a null result would throw. For
            // example, if the player returns null for an invalid pmID, the caller receives null
            // instead of an exception.
            if (a != null)
                return a.gets;
            return null;
        }

        /// <summary>
        /// The exchange target id is forwarded, and the resulting PmInfoData, or whatever the
        /// player returns, passes straight back.
        /// </summary>
        PmInfoData IGameServiceImpl.ExchangePokemon(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.ExchangePokemon(id);
        }

        /// <summary>
        /// StartHunt reports only whether the hunt began. useSuccedaneum is forwarded unchanged for
        /// the player to act on.
        /// </summary>
        bool IGameServiceImpl.StartHunt(PokemonPlayer pokemonPlayer, int id, bool useSuccedaneum)
        {
            return pokemonPlayer.StartHunt(id, useSuccedaneum);
        }

        /// <summary>
        /// pmId and itemId are forwarded in that order. The caught or updated pokemon data comes
        /// from the player.
        /// </summary>
        PmInfoData IGameServiceImpl.Hunt(PokemonPlayer pokemonPlayer, int pmId, int itemId)
        {
            return pokemonPlayer.Hunt(pmId, itemId);
        }

        /// <summary>
        /// itemCount is passed through without any range check here, so the player is responsible
        /// for rejecting zero or negative counts.
        /// </summary>
        bool IGameServiceImpl.BuyItem(PokemonPlayer pokemonPlayer, int itemId, int itemCount)
        {
            return pokemonPlayer.BuyItem(itemId, itemCount);
        }

        /// <summary>
        /// Nothing is returned, so a caller cannot see from this call whether the player did
        /// anything.
        /// </summary>
        void IGameServiceImpl.GMHelped(PokemonPlayer pokemonPlayer)
        {
            pokemonPlayer.GMHelped();
        }

        /// <summary>
        /// This friend request and the two after it are async on the player side and are returned
        /// as pass-through tasks.
        /// </summary>
        System.Threading.Tasks.Task<List<PlayerInfo>> IGameServiceImpl.GetCommendFriends(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetCommendFriends();
        }

        System.Threading.Tasks.Task<FriendCommentRet> IGameServiceImpl.RefreshCommendFriends(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.RefreshCommendFriends();
        }

        System.Threading.Tasks.Task<List<PlayerInfo>> IGameServiceImpl.LoadFriendNotices(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.LoadFriendNotices();
        }

        /// <summary>
        /// fkey identifies the other player. The task result tells whether the application was
        /// accepted for processing.
        /// </summary>
        System.Threading.Tasks.Task<bool> IGameServiceImpl.ApplyAddFriend(PokemonPlayer pokemonPlayer, PlayerKey fkey)
        {
            return pokemonPlayer.ApplyAddFriend(fkey);
        }

        /// <summary>
        /// Ignoring a notice returns nothing, so its effect shows only in a later
        /// LoadFriendNotices.
        /// </summary>
        void IGameServiceImpl.IgnoreFriendNotice(PokemonPlayer pokemonPlayer, PlayerKey fkey)
        {
            pokemonPlayer.IgnoreFriendNotice(fkey);
        }

        /// <summary>
        /// The name is kept as spelled. It returns the resulting FriendInfo as a task.
        /// </summary>
        System.Threading.Tasks.Task<FriendInfo> IGameServiceImpl.ApointAddFriend(PokemonPlayer pokemonPlayer, PlayerKey fkey)
        {
            return pokemonPlayer.ApointAddFriend(fkey);
        }

        System.Threading.Tasks.Task<List<FriendInfo>> IGameServiceImpl.LoadFriends(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.LoadFriends();
        }

        /// <summary>
        /// Removal returns nothing, so callers check the outcome through LoadFriends.
        /// </summary>
        void IGameServiceImpl.RemoveFriend(PokemonPlayer pokemonPlayer, PlayerKey fkey)
        {
            pokemonPlayer.RemoveFriend(fkey);
        }

        /// <summary>
        /// SetAssist selects by int id, while SetAssistFriend below selects by PlayerKey. The two
        /// are distinct player methods.
        /// </summary>
        bool IGameServiceImpl.SetAssist(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.SetAssist(id);
        }

        bool IGameServiceImpl.SetAssistFriend(PokemonPlayer pokemonPlayer, PlayerKey fkey)
        {
            return pokemonPlayer.SetAssistFriend(fkey);
        }

        /// <summary>
        /// This list task comes from the player unchanged.
        /// </summary>
        System.Threading.Tasks.Task<List<PlayerInfo>> IGameServiceImpl.LoadIAssist(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.LoadIAssist();
        }

        /// <summary>
        /// The non-generic Task carries no result, so awaiting it only signals that the player's
        /// work is complete or has failed.
        /// </summary>
        System.Threading.Tasks.Task IGameServiceImpl.FriendAssist(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.FriendAssist();
        }

        /// <summary>
        /// The win flag is forwarded. BattleEndRet is the player's settlement of the tower battle.
        /// </summary>
        BattleEndRet IGameServiceImpl.EndTowerBattle(PokemonPlayer pokemonPlayer, bool win)
        {
            return pokemonPlayer.EndTowerBattle(win);
        }

        /// <summary>
        /// Sweeping takes no arguments here, and all conditions for it are checked by the player.
        /// </summary>
        BattleEndRet IGameServiceImpl.SweepTower(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.SweepTower();
        }

        /// <summary>
        /// Buying tower battle count reports only success.
        /// </summary>
        bool IGameServiceImpl.BuyTowerBattleCount(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyTowerBattleCount();
        }

        /// <summary>
        /// BackTower reports only success and is decided by the player.
        /// </summary>
        bool IGameServiceImpl.BackTower(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BackTower();
        }

        /// <summary>
        /// key is the player being looked up, and pokemonPlayer is the one asking.
        /// </summary>
        System.Threading.Tasks.Task<PlayerDetail> IGameServiceImpl.QueryPlayerDetail(PokemonPlayer pokemonPlayer, PlayerKey key)
        {
            return pokemonPlayer.QueryPlayerDetail(key);
        }

        /// <summary>
        /// rankType selects the list. The result task is passed through.
        /// </summary>
        System.Threading.Tasks.Task<GetRankListRet> IGameServiceImpl.GetRankList(PokemonPlayer pokemonPlayer, RankType rankType)
        {
            return pokemonPlayer.GetRankList(rankType);
        }

        /// <summary>
        /// The map player list comes from the player as a pass-through task.
        /// </summary>
        System.Threading.Tasks.Task<List<MapPlayer>> IGameServiceImpl.GetMapPlayers(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetMapPlayers();
        }

        /// <summary>
        /// Activities are looked up by the sid in the player's key through a static method, not
        /// through the player instance. Every player with the same sid is handed the result of the
        /// same lookup. The local variable adds no step.
        /// </summary>
        List<Activity> IGameServiceImpl.LoadActivities(PokemonPlayer pokemonPlayer)
        {
            var a = PokemonPlayer.GetServerAcitives(pokemonPlayer.Key.sid);
            return a;
        }

        /// <summary>
        /// type and id together identify the reward that is claimed.
        /// </summary>
        GetMailItemRet IGameServiceImpl.GetActivityReward(PokemonPlayer pokemonPlayer, ActivityType type, int id)
        {
            return pokemonPlayer.GetActivityReward(type, id);
        }

        /// <summary>
        /// The name is kept as spelled. An int is returned from the player unchanged.
        /// </summary>
        int IGameServiceImpl.GetHuoZhuanPan(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetHuoZhuanPan();
        }

        /// <summary>
        /// The tower shop has no shop argument, unlike BuyShopItem. Only id and count are
        /// forwarded.
        /// </summary>
        BuyShopItemRet IGameServiceImpl.BuyTowerShopItem(PokemonPlayer pokemonPlayer, int id, int count)
        {
            return pokemonPlayer.BuyTowerShopItem(id, count);
        }

        /// <summary>
        /// This reads _activityInfo from the player directly instead of calling a player method, so
        /// it returns whatever that member holds at the moment of the call.
        /// </summary>
        ActivityInfo IGameServiceImpl.GetActivityInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer._activityInfo;
        }

        /// <summary>
        /// category filters the quests, and the player builds the list.
        /// </summary>
        List<Quest> IGameServiceImpl.GetQuests(PokemonPlayer pokemonPlayer, QuestCategory category)
        {
            return pokemonPlayer.GetQuests(category);
        }

        /// <summary>
        /// The second argument is fixed to true, so callers of this request cannot pass any other
        /// value.
        /// </summary>
        GetMailItemRet IGameServiceImpl.GetQuestReward(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetQuestReward(id, true);
        }

        /// <summary>
        /// Same pass-through pattern as the quest reward, but without an extra flag.
        /// </summary>
        GetMailItemRet IGameServiceImpl.GetActiveReward(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetActiveReward(id);
        }

        /// <summary>
        /// The sign reward takes no id, so the player decides which reward is due.
        /// </summary>
        GetMailItemRet IGameServiceImpl.GetSignReward(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetSignReward();
        }

        /// <summary>
        /// The growth plan purchase reports only success.
        /// </summary>
        bool IGameServiceImpl.BuyGrowthPlan(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyGrowthPlan();
        }

        /// <summary>
        /// pmIds is handed over as the same list object along with the target id. The player
        /// decides which pokemon are consumed.
        /// </summary>
        bool IGameServiceImpl.UpgradePmStar(PokemonPlayer pokemonPlayer, int id, List<int> pmIds)
        {
            return pokemonPlayer.UpgradePmStar(id, pmIds);
        }

        /// <summary>
        /// The static Guild.CheckName is called with its arguments reversed (name first). The
        /// player is not dereferenced here, so a null player is passed on to CheckName instead of
        /// throwing at this point.
        /// </summary>
        string IGameServiceImpl.CheckGuildName(PokemonPlayer pokemonPlayer, string name)
        {
            return Guild.CheckName(name, pokemonPlayer);
        }

        /// <summary>
        /// icon, buildingType and name are forwarded in order. The guild is created asynchronously
        /// by the player.
        /// </summary>
        System.Threading.Tasks.Task<GuildBaseInfo> IGameServiceImpl.CreateGuild(PokemonPlayer pokemonPlayer, int icon, GuildBuildingType buildingType, string name)
        {
            return pokemonPlayer.CreateGuild(icon, buildingType, name);
        }

        /// <summary>
        /// Dissolve returns nothing, and its rules, such as who may dissolve, live in the player.
        /// </summary>
        void IGameServiceImpl.Dissolve(PokemonPlayer pokemonPlayer)
        {
            pokemonPlayer.Dissolve();
        }

        /// <summary>
        /// Applying uses a guild id and answers synchronously. Approving below is async and uses
        /// the applicant's PlayerKey.
        /// </summary>
        bool IGameServiceImpl.ApplyJoinGuild(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.ApplyJoinGuild(id);
        }

        /// <summary>
        /// approve chooses between accepting and rejecting the applicant named by key.
        /// </summary>
        System.Threading.Tasks.Task<bool> IGameServiceImpl.ApproveJoinGuild(PokemonPlayer pokemonPlayer, PlayerKey key, bool approve)
        {
            return pokemonPlayer.ApproveJoinGuild(key, approve);
        }

        /// <summary>
        /// Quitting returns nothing, so the caller learns the result through later guild queries.
        /// </summary>
        void IGameServiceImpl.QuitGuild(PokemonPlayer pokemonPlayer)
        {
            pokemonPlayer.QuitGuild();
        }

        GuildBaseInfo IGameServiceImpl.GetGuildBaseInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetGuildBaseInfo();
        }

        List<PlayerInfo> IGameServiceImpl.GetGuildApplicationList(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetGuildApplicationList();
        }

        List<Message> IGameServiceImpl.GetGuildMessageList(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetGuildMessageList();
        }

        List<GuildJournal> IGameServiceImpl.GetGuildJournal(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetGuildJournal();
        }

        /// <summary>
        /// Both the building and the donate type are forwarded, and the player settles the cost.
        /// </summary>
        bool IGameServiceImpl.Donate(PokemonPlayer pokemonPlayer, GuildBuildingType buildingType, DonateType donateType)
        {
            return pokemonPlayer.Donate(buildingType, donateType);
        }

        List<GuildMemberInfo> IGameServiceImpl.GetGuildMemberList(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetGuildMemberList();
        }

        /// <summary>
        /// The message content is passed as is. Any length or content rules are enforced by the
        /// player.
        /// </summary>
        void IGameServiceImpl.LeaveMessage(PokemonPlayer pokemonPlayer, string content)
        {
            pokemonPlayer.LeaveMessage(content);
        }

        void IGameServiceImpl.SetNotice(PokemonPlayer pokemonPlayer, string notice)
        {
            pokemonPlayer.SetNotice(notice);
        }

        void IGameServiceImpl.SetDeclaration(PokemonPlayer pokemonPlayer, string dec)
        {
            pokemonPlayer.SetDeclaration(dec);
        }

        /// <summary>
        /// The interface name ChangeGuildIcon maps to the player's SetGuildIcon.
        /// </summary>
        void IGameServiceImpl.ChangeGuildIcon(PokemonPlayer pokemonPlayer, int icon)
        {
            pokemonPlayer.SetGuildIcon(icon);
        }

        List<GuildBaseInfo> IGameServiceImpl.GetGuildList(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetGuildList();
        }

        /// <summary>
        /// guildId names any guild, not necessarily the player's own.
        /// </summary>
        GuildBaseInfo IGameServiceImpl.QueryGuildInfo(PokemonPlayer pokemonPlayer, int guildId)
        {
            return pokemonPlayer.QueryGuildInfo(guildId);
        }

        /// <summary>
        /// pk is the member being appointed, and position is the rank given.
        /// </summary>
        bool IGameServiceImpl.Appoint(PokemonPlayer pokemonPlayer, PlayerKey pk, GuildPositionType position)
        {
            return pokemonPlayer.Appoint(pk, position);
        }

        /// <summary>
        /// Opening a boss takes only its id. Enter and End below also take a PlayerKey.
        /// </summary>
        GuildBossInfo IGameServiceImpl.OpenGuildBoss(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.OpenGuildBoss(id);
        }

        GuildBossInfo IGameServiceImpl.EnterGuildBoss(PokemonPlayer pokemonPlayer, PlayerKey pk, int id)
        {
            return pokemonPlayer.EnterGuildBoss(pk, id);
        }

        /// <summary>
        /// The attack list is passed as the caller's own object together with pk and id.
        /// </summary>
        GuildBossInfo IGameServiceImpl.EndGuildBoss(PokemonPlayer pokemonPlayer, PlayerKey pk, int id, List<double> attack)
        {
            return pokemonPlayer.EndGuildBoss(pk, id, attack);
        }

        bool IGameServiceImpl.BuyGuildBossCount(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyGuildBossCount();
        }

        /// <summary>
        /// pk and bossId are forwarded as is, and the rank is returned as a pass-through task.
        /// </summary>
        System.Threading.Tasks.Task<GetRankListRet> IGameServiceImpl.GetGuildBossRank(PokemonPlayer pokemonPlayer, PlayerKey pk, int bossId)
        {
            return pokemonPlayer.GetGuildBossRank(pk, bossId);
        }

        List<GuildBossInfo> IGameServiceImpl.GetGuildBossList(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetGuildBossList();
        }

        /// <summary>
        /// The reward is sent for the given bossId. Only success is reported.
        /// </summary>
        bool IGameServiceImpl.SendGuildBossReward(PokemonPlayer pokemonPlayer, int bossId)
        {
            return pokemonPlayer.SendGuildBossReward(bossId);
        }

        /// <summary>
        /// LeavePokemon and TakeBackPokemon below work as a pair on the same id space.
        /// </summary>
        LeavePokemonInfo IGameServiceImpl.LeavePokemon(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.LeavePokemon(id);
        }

        PmInfoData IGameServiceImpl.TakeBackPokemon(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.TakeBackPokemon(id);
        }

        /// <summary>
        /// This starts the onhook legendary and returns a single Item from the player.
        /// </summary>
        Item IGameServiceImpl.StartOnhookLegendary(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.StartOnhookLegendary();
        }

        /// <summary>
        /// The win flag settles the run started by StartOnhookLegendary.
        /// </summary>
        BattleEndRet IGameServiceImpl.EndOnhookLegendary(PokemonPlayer pokemonPlayer, bool win)
        {
            return pokemonPlayer.EndOnhookLegendary(win);
        }

        /// <summary>
        /// lv selects the Fam level to enter.
        /// </summary>
        FamLvInfo IGameServiceImpl.EnterFam(PokemonPlayer pokemonPlayer, int lv)
        {
            return pokemonPlayer.EnterFam(lv);
        }

        /// <summary>
        /// num is forwarded, and the int result comes from the player.
        /// </summary>
        int IGameServiceImpl.FamDice(PokemonPlayer pokemonPlayer, int num)
        {
            return pokemonPlayer.FamDice(num);
        }

        /// <summary>
        /// win and click are forwarded together to settle a Fam event.
        /// </summary>
        BattleEndRet IGameServiceImpl.FamEventLoot(PokemonPlayer pokemonPlayer, bool win, int click)
        {
            return pokemonPlayer.FamEventLoot(win, click);
        }

        BattleEndRet IGameServiceImpl.SweepFam(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.SweepFam();
        }

        /// <summary>
        /// This buys activity battle count. EndActivityBattle below settles by id.
        /// </summary>
        bool IGameServiceImpl.BuyActivityBattleCount(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyActivityBattleCount();
        }

        BattleEndRet IGameServiceImpl.EndActivityBattle(PokemonPlayer pokemonPlayer, bool win, int id)
        {
            return pokemonPlayer.EndActivityBattle(win, id);
        }

        /// <summary>
        /// The code string is forwarded unchanged, and it is checked asynchronously by the player.
        /// </summary>
        System.Threading.Tasks.Task<GetMailItemRet> IGameServiceImpl.GetCDKey(PokemonPlayer pokemonPlayer, string code)
        {
            return pokemonPlayer.GetCDKey(code);
        }

        /// <summary>
        /// The mail flag is passed through, and the player decides what it changes.
        /// </summary>
        GetMailItemRet IGameServiceImpl.GetFocusGift(PokemonPlayer pokemonPlayer, bool mail)
        {
            return pokemonPlayer.GetFocusGift(mail);
        }

        /// <summary>
        /// Share reports success. GetShareGift claims by id afterwards.
        /// </summary>
        bool IGameServiceImpl.Share(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.Share();
        }

        GetMailItemRet IGameServiceImpl.GetShareGift(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetShareGift(id);
        }

        /// <summary>
        /// index selects the cumulative recharge tier.
        /// </summary>
        GetMailItemRet IGameServiceImpl.GetSumRechargeGift(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetSumRechargeGift(index);
        }

        /// <summary>
        /// This uses the same index scheme as GetSumRechargeGift but returns a GetSumRechargeRet.
        /// </summary>
        GetSumRechargeRet IGameServiceImpl.GetRechargeElfin(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetRechargeElfin(index);
        }

        GetMailItemRet IGameServiceImpl.GetDailyDiamondSpendGift(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetDailyDiamondSpendGift(id);
        }

        GetMailItemRet IGameServiceImpl.GetDailyRechargedGift(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetDailyRechargedGift(id);
        }

        /// <summary>
        /// This is the only member that awaits. Because it is async, even an exception thrown
        /// synchronously by the player method is captured in the returned task instead of being
        /// thrown at the call.
        /// </summary>
        async System.Threading.Tasks.Task<Rival> IGameServiceImpl.SignEnemy(PokemonPlayer pokemonPlayer, PlayerKey pk)
        {
            // The returned task completes only after the player's task completes, and it yields
            // the same Rival.
            var ret = await pokemonPlayer.SignEnemy(pk);
            return ret;
        }

        bool IGameServiceImpl.DeleteEnemy(PokemonPlayer pokemonPlayer, PlayerKey pk)
        {
            return pokemonPlayer.DeleteEnemy(pk);
        }

        /// <summary>
        /// The int result of plundering pk is returned unchanged.
        /// </summary>
        int IGameServiceImpl.Plunder(PokemonPlayer pokemonPlayer, PlayerKey pk)
        {
            return pokemonPlayer.Plunder(pk);
        }

        /// <summary>
        /// The list is read from _plunderInfo instead of through a player method.
        /// </summary>
        List<Rival> IGameServiceImpl.GetRivalList(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer._plunderInfo.Rivals;
        }

        /// <summary>
        /// The attacked list is read from _plunderInfo in the same way as GetRivalList.
        /// </summary>
        List<AssistInfo> IGameServiceImpl.GetAttackedList(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer._plunderInfo.attacked;
        }

        GetMailItemRet IGameServiceImpl.GetDiamondSpendGif(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetDiamondSpendGif(id);
        }

        GetMailItemRet IGameServiceImpl.GetFlashElfGif(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetFlashElfGif(id);
        }

        /// <summary>
        /// The guide number is forwarded without any range check here.
        /// </summary>
        void IGameServiceImpl.SetNewGuideNumber(PokemonPlayer pokemonPlayer, int num)
        {
            pokemonPlayer.SetNewGuideNumber(num);
        }

        GetMailItemRet IGameServiceImpl.BuyPremiumPacks(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.BuyPremiumPacks(id);
        }

        MiningInfo IGameServiceImpl.GetMiningInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetMiningInfo();
        }

        MiningInfo IGameServiceImpl.ChangeMiningFloor(PokemonPlayer pokemonPlayer, int level)
        {
            return pokemonPlayer.ChangeMiningFloor(level);
        }

        /// <summary>
        /// hang and lie give a position, forwarded in that order. useItem is passed along with
        /// them.
        /// </summary>
        DigMiningRet IGameServiceImpl.DigMining(PokemonPlayer pokemonPlayer, int hang, int lie, bool useItem)
        {
            return pokemonPlayer.DigMining(hang, lie, useItem);
        }

        Item IGameServiceImpl.PickMining(PokemonPlayer pokemonPlayer, int hang, int lie)
        {
            return pokemonPlayer.PickMining(hang, lie);
        }

        /// <summary>
        /// digs is passed as the caller's list object.
        /// </summary>
        List<Item> IGameServiceImpl.PickAllMining(PokemonPlayer pokemonPlayer, List<Item> digs)
        {
            return pokemonPlayer.PickAllMining(digs);
        }

        /// <summary>
        /// This uses the same (hang, lie) order as DigMining and PickMining.
        /// </summary>
        MiningOccupy IGameServiceImpl.OccupyMining(PokemonPlayer pokemonPlayer, int hang, int lie)
        {
            return pokemonPlayer.OccupyMining(hang, lie);
        }

        /// <summary>
        /// An occupied mine is picked by id, not by position.
        /// </summary>
        Item IGameServiceImpl.PickOccupyMining(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.PickOccupyMining(id);
        }

        /// <summary>
        /// This uses the same (hang, lie) order and reports only success.
        /// </summary>
        bool IGameServiceImpl.KillMiningBoss(PokemonPlayer pokemonPlayer, int hang, int lie)
        {
            return pokemonPlayer.KillMiningBoss(hang, lie);
        }

        /// <summary>
        /// count is forwarded, and the player builds the StartAutoDig result.
        /// </summary>
        StartAutoDig IGameServiceImpl.StartAutoDig(PokemonPlayer pokemonPlayer, int count)
        {
            return pokemonPlayer.StartAutoDig(count);
        }

        bool IGameServiceImpl.BuyTansuoli(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyTansuoli();
        }

        bool IGameServiceImpl.BuyBomb(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyBomb();
        }

        /// <summary>
        /// pms and stats are forwarded as given, and the player decides whether they are valid.
        /// </summary>
        bool IGameServiceImpl.CheckBattlePms(PokemonPlayer pokemonPlayer, List<PmInfoData> pms, PokemonStats stats)
        {
            return pokemonPlayer.CheckBattlePms(pms, stats);
        }

        /// <summary>
        /// The refresh flag goes to the player. The same shop is bought from by index below.
        /// </summary>
        MysteryShopRefreshRet IGameServiceImpl.RefreshMysteryShop(PokemonPlayer pokemonPlayer, bool refresh)
        {
            return pokemonPlayer.RefreshMysteryShop(refresh);
        }

        /// <summary>
        /// index refers to a slot in the mystery shop the player holds.
        /// </summary>
        BuyShopItemRet IGameServiceImpl.BuyMysteryShopItem(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.BuyMysteryShopItem(index);
        }

        GetMailItemRet IGameServiceImpl.GetDailyRechargeGiftReward(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetDailyRechargeGiftReward(id);
        }

        GetMailItemRet IGameServiceImpl.GetPlayerLvReachGift(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetPlayerLvReachGift(id);
        }

        BuyShopItemRet IGameServiceImpl.GetMammonRabbitGift(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetMammonRabbitGift(id);
        }

        /// <summary>
        /// id and index are forwarded in that order.
        /// </summary>
        BuyShopItemRet IGameServiceImpl.SwapDebris(PokemonPlayer pokemonPlayer, int id, int index)
        {
            return pokemonPlayer.SwapDebris(id, index);
        }

        /// <summary>
        /// The items list is passed as the caller's object.
        /// </summary>
        BuyShopItemRet IGameServiceImpl.RecoverPlayerItem(PokemonPlayer pokemonPlayer, List<Item> items)
        {
            return pokemonPlayer.RecoverPlayerItem(items);
        }

        /// <summary>
        /// useItem is forwarded along with the attribute id.
        /// </summary>
        UpgradePetTypeAttributeLvRet IGameServiceImpl.UpgradePetTypeAttributeLv(PokemonPlayer pokemonPlayer, int id, bool useItem)
        {
            return pokemonPlayer.UpgradePetTypeAttributeLv(id, useItem);
        }
        /// <summary>
        /// slot and id are forwarded in order. The player's updated PokemonStats is returned.
        /// </summary>
        PokemonStats IGameServiceImpl.SetHelp(PokemonPlayer pokemonPlayer, int slot, int id)
        {
            return pokemonPlayer.SetHelp(slot, id);
        }

        RankPvPInfo IGameServiceImpl.GetRankPvPInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetRankPvPInfo();
        }
        /// <summary>
        /// Signing up, classification and starting rank PvP are async on the player and are
        /// returned as pass-through tasks.
        /// </summary>
        System.Threading.Tasks.Task<RankPvPMemberInfo> IGameServiceImpl.SignUpRankPvP(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.SignUpRankPvP();
        }

        /// <summary>
        /// The win flag settles one classification match.
        /// </summary>
        System.Threading.Tasks.Task<RankPvPMemberInfo> IGameServiceImpl.Classification(PokemonPlayer pokemonPlayer, bool win)
        {
            return pokemonPlayer.Classification(win);
        }

        /// <summary>
        /// This returns the opponent's PlayerDetail task from the player unchanged.
        /// </summary>
        System.Threading.Tasks.Task<PlayerDetail> IGameServiceImpl.StartRankPvP(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.StartRankPvP();
        }
    }
}
