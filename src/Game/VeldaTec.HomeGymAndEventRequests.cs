/*
 * Serves player requests for dungeons, ranked PvP, home and furniture, artifacts, incubation,
 * donations, gyms, breeding, talents, equipment, treasure, throne, map, catching and many event
 * rewards. Most members hand their arguments to a method of the PokemonPlayer passed first and
 * return its result unchanged, so that object holds the state and rules. Dungeon lookups read
 * GameTables instead, and leaving treasure edits WordTreasure.OpenTreasurePlayers directly.
 * Nothing here locks, queues or orders calls. Members written as IGameServiceImpl.X are reachable
 * only through that interface, while public ones can be called on VeldaTec itself.
 */
using System;
using System.Collections.Generic;

using EasyGame.Protocol;
using Pokemon.Protocol;
using EasyGame;


using Pokemon;

using System.Threading.Tasks;

/// <summary>
/// 神奇宝贝测试服务
/// </summary>
namespace Game
{
    partial class VeldaTec : GameServiceBase, ICmdLine, Backend.IDataStorageNotify, PokemonBackend.IPokemonCrossServerNotify
        , IGameServiceImpl
    {
        /// <summary>
        /// Explicit interface implementation, so it can only be called through an IGameServiceImpl
        /// reference. The player's task is returned without await, so this method adds no async
        /// step of its own. Every call through this entry point passes false as the third argument.
        /// </summary>
        Task<RankPvPMemberInfo> IGameServiceImpl.EndRankPvPWith(PokemonPlayer pokemonPlayer, PlayerKey rival, bool win)
        {
            return pokemonPlayer.EndRankPvPWith(rival, win, false);
        }
        /// <summary>
        /// The result depends only on dungeonId, because pokemonPlayer is never read. Two players
        /// asking for the same dungeon therefore get the result of the same GameTables call.
        /// Whether that list is shared or copied is decided by GameTables.
        /// </summary>
        List<TDungeonsMonsters> IGameServiceImpl.GetTDungeonsMonsters(PokemonPlayer pokemonPlayer, int dungeonId)
        {
            return GameTables.GetTDungeonsMonsters(dungeonId);
        }

        /// <summary>
        /// As with the monster lookup above, the player argument is ignored. The dungeon row is
        /// chosen from GameTables by dungeonId alone.
        /// </summary>
        TDungeon IGameServiceImpl.GetTDungeon(PokemonPlayer pokemonPlayer, int dungeonId)
        {
            return GameTables.GetTDungeon(dungeonId);
        }

        /// <summary>
        /// Both member lists come from the player object. This layer adds no filtering, sorting or
        /// paging.
        /// </summary>
        List<RankPvPMemberInfo> IGameServiceImpl.GetJinJiMembers(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetJinJiMembers();
        }

        List<RankPvPMemberInfo> IGameServiceImpl.GetSignUpMembers(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetSignUpMembers();
        }

        /// <summary>
        /// id is passed on unchecked. Any validation or cost deduction lies inside the player
        /// method, and its BuyShopItemRet comes back unchanged.
        /// </summary>
        BuyShopItemRet IGameServiceImpl.REvolve(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.REvolve(id);
        }

        BuyShopItemRet IGameServiceImpl.GetCollentReward(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetCollentReward(id);
        }

        /// <summary>
        /// The request carries nothing but the player. Which reward is paid is decided inside
        /// PokemonPlayer.GetOnlineReward.
        /// </summary>
        BattleEndRet IGameServiceImpl.GetOnlineReward(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetOnlineReward();
        }

        /// <summary>
        /// pmId, slot and sort are passed on in the order they arrive. The bool is the player
        /// method's answer, not a check made here.
        /// </summary>
        bool IGameServiceImpl.SetSkillSetting(PokemonPlayer pokemonPlayer, int pmId, int slot, int sort)
        {
            return pokemonPlayer.SetSkillSetting(pmId, slot, sort);
        }

        BattleStartParam IGameServiceImpl.StartBattle(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.StartBattle();
        }

        UpgradeHomeRet IGameServiceImpl.UpgradeHome(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.UpgradeHome();
        }

        UpMakeFurnitureRet IGameServiceImpl.MakeFurniture(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.MakeFurniture(id);
        }

        UpMakeFurnitureRet IGameServiceImpl.UpgradeFurniture(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.UpgradeFurniture(id);
        }

        /// <summary>
        /// id is forwarded unchanged, and the GashaponRet is returned as the player method builds
        /// it.
        /// </summary>
        GashaponRet IGameServiceImpl.FGashapon(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.FGashapon(id);
        }

        GetMailItemRet IGameServiceImpl.FSearch(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.FSearch();
        }

        /// <summary>
        /// The interface name SavePlaced maps onto PokemonPlayer.SaveHome. The player method
        /// receives the caller's own list object, not a copy.
        /// </summary>
        bool IGameServiceImpl.SavePlaced(PokemonPlayer pokemonPlayer, List<FurnitureInfoData> placed)
        {
            return pokemonPlayer.SaveHome(placed);
        }

        UpMakeArtifactRet IGameServiceImpl.MakeArtifact(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.MakeArtifact(id);
        }

        /// <summary>
        /// items is a reference, so the player method works on the same List&lt;Item&gt; the caller
        /// built.
        /// </summary>
        UpMakeArtifactRet IGameServiceImpl.UpgradeArtifactLv(PokemonPlayer pokemonPlayer, int id, List<Item> items)
        {
            return pokemonPlayer.UpgradeArtifactLv(id, items);
        }

        UpMakeArtifactRet IGameServiceImpl.UpgradeArtifactStar(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.UpgradeArtifactStar(id);
        }

        MyHomeInfo IGameServiceImpl.GetMyHomeInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetMyHomeInfo();
        }

        UpMakeFurnitureRet IGameServiceImpl.RecycleFurniture(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.RecycleFurniture(id);
        }

        bool IGameServiceImpl.EquipArtifact(PokemonPlayer pokemonPlayer, int pmId, int artifactId)
        {
            return pokemonPlayer.EquipArtifact(pmId, artifactId);
        }

        /// <summary>
        /// useItem is forwarded as given, so a single flag from the request picks the reset mode.
        /// </summary>
        ArtifactInfoData IGameServiceImpl.ResetArtifact(PokemonPlayer pokemonPlayer, int artifactId, bool useItem)
        {
            return pokemonPlayer.ResetArtifact(artifactId, useItem);
        }

        UpMakeArtifactRet IGameServiceImpl.RecycleArtifact(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.RecycleArtifact(id);
        }

        List<UpdateFollowLoveRet> IGameServiceImpl.UpdateFollowLove(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.UpdateFollowLove();
        }

        /// <summary>
        /// The grid requests below take gridId or nothing at all. This layer does not check that a
        /// grid is unlocked before StartIncubation or Getpm reach the player object.
        /// </summary>
        bool IGameServiceImpl.Unlockgrid(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.Unlockgrid();
        }

        bool IGameServiceImpl.StartIncubation(PokemonPlayer pokemonPlayer, int gridId, int id)
        {
            return pokemonPlayer.StartIncubation(gridId, id);
        }

        PmInfoData IGameServiceImpl.Getpm(PokemonPlayer pokemonPlayer, int gridId)
        {
            return pokemonPlayer.Getpm(gridId);
        }

        /// <summary>
        /// Personal and guild donations take the same (type, count) pair and return the same
        /// DonateScienceRet shape. Only the target method differs, and a zero or negative count is
        /// not rejected here.
        /// </summary>
        DonateScienceRet IGameServiceImpl.DonatePersonalScience(PokemonPlayer pokemonPlayer, int type, int count)
        {
            return pokemonPlayer.DonatePersonalScience(type, count);
        }

        DonateScienceRet IGameServiceImpl.DonateGuildScience(PokemonPlayer pokemonPlayer, int type, int count)
        {
            return pokemonPlayer.DonateGuildScience(type, count);
        }

        GetTDecenniumGiftRet IGameServiceImpl.GetTDecenniumGift(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetTDecenniumGift(id);
        }

        /// <summary>
        /// There is no argument besides the player, so which opened function is rewarded comes
        /// entirely from the player method.
        /// </summary>
        GetMailItemRet IGameServiceImpl.GetFunctionOpenReward(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetFunctionOpenReward();
        }

        /// <summary>
        /// A bare int comes back, not a result object. The caller receives whatever value the
        /// player method produces.
        /// </summary>
        int IGameServiceImpl.UpgradeSubway(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.UpgradeSubway();
        }

        BuyBattleSubwayRet IGameServiceImpl.BuyBattleSubway(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyBattleSubway();
        }

        BattleSubwayRet IGameServiceImpl.EndBattleSubway(PokemonPlayer pokemonPlayer, int type)
        {
            return pokemonPlayer.EndBattleSubway(type);
        }

        EndBattleSubwayRet IGameServiceImpl.SweepBattleSubway(PokemonPlayer pokemonPlayer)
        {
            return null;
        }

        GetMailItemRet IGameServiceImpl.GetFesLoginReward(PokemonPlayer pokemonPlayer, int days)
        {
            return pokemonPlayer.GetFesLoginReward(days);
        }

        /// <summary>
        /// HitGoldenEggs and GetGoldenEggs are separate calls that each take an index. No order
        /// between them is enforced here.
        /// </summary>
        Item IGameServiceImpl.HitGoldenEggs(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.HitGoldenEggs(index);
        }

        GetGoldenEggsRet IGameServiceImpl.GetGoldenEggs(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetGoldenEggs(index);
        }

        Item IGameServiceImpl.DrawDiamond(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.DrawDiamond();
        }

        GetFirstGrouponRet IGameServiceImpl.GetFirstGroupon(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetFirstGroupon(index);
        }

        bool IGameServiceImpl.UpgradeEffortLv(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.UpgradeEffortLv(id);
        }

        /// <summary>
        /// The competition rank list is read synchronously, unlike the task-based rank lists
        /// further down.
        /// </summary>
        List<RankPvPMemberInfo> IGameServiceImpl.GetOpenCompetitionRankPvPRankList(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetOpenCompetitionRankPvPRankList();
        }

        GetMailItemRet IGameServiceImpl.GetOpenCompetition(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetOpenCompetition(id);
        }

        /// <summary>
        /// fDebris and count are passed to OmnipotentSwapDebris in that order. A zero or negative
        /// count is not rejected here.
        /// </summary>
        BuyShopItemRet IGameServiceImpl.OmnipotentSwapDebris(PokemonPlayer pokemonPlayer, int fDebris, int count)
        {
            return pokemonPlayer.OmnipotentSwapDebris(fDebris, count);
        }

        BuyShopItemRet IGameServiceImpl.ChangeUniversalBell(PokemonPlayer pokemonPlayer, int target, int count)
        {
            return pokemonPlayer.ChangeUniversalBell(target, count);
        }

        BuyShopItemRet IGameServiceImpl.SwapDebrisToPet(PokemonPlayer pokemonPlayer, int pet)
        {
            return pokemonPlayer.SwapDebrisToPet(pet);
        }

        /// <summary>
        /// Sign-in data is produced by the player object with no input from the request.
        /// </summary>
        SignInfo IGameServiceImpl.GetSignInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetSignInfo();
        }

        /// <summary>
        /// Nothing is returned, so a failure can reach the caller only as an exception.
        /// </summary>
        void IGameServiceImpl.SetJJC3(PokemonPlayer pokemonPlayer)
        {
            pokemonPlayer.SetJJC3();
        }

        GetMailItemRet IGameServiceImpl.GetFirstFailedReward(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetFirstFailedReward();
        }

        BuyShopItemRet IGameServiceImpl.GetCollentMidReward(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetCollentMidReward(id);
        }

        /// <summary>
        /// index is forwarded unchanged. The GetMoonCakeRet shape comes from the player method.
        /// </summary>
        GetMoonCakeRet IGameServiceImpl.GetCakeReward(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetCakeReward(index);
        }

        Yuanyuan IGameServiceImpl.FeetPmYuan(PokemonPlayer pokemonPlayer, Item item)
        {
            return pokemonPlayer.FeetPmYuan(item);
        }

        GetMailItemRet IGameServiceImpl.GetTYuanReward(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetTYuanReward(index);
        }

        /// <summary>
        /// The rank list is built asynchronously on the player side. Its task is passed back
        /// unawaited, keyed only by rankType.
        /// </summary>
        Task<GetRankListRet> IGameServiceImpl.GetRetRankList(PokemonPlayer pokemonPlayer, RankType rankType)
        {
            return pokemonPlayer.GetRetRankList(rankType);
        }

        GetMailItemRet IGameServiceImpl.GetRankGrow(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetRankGrow(index);
        }

        /// <summary>
        /// The mating-named interface members map onto the player's breeding methods. This one
        /// returns the result of GetBreedResult.
        /// </summary>
        Combine IGameServiceImpl.GetPmMat(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetBreedResult();
        }

        PmMart IGameServiceImpl.OffmatingPet(PokemonPlayer pokemonPlayer, int type)
        {
            return pokemonPlayer.OffBreedPet(type);
        }

        /// <summary>
        /// The int named male is forwarded as the only argument to AddBreedPet.
        /// </summary>
        PmMart IGameServiceImpl.AddmatingPet(PokemonPlayer pokemonPlayer, int male)
        {
            return pokemonPlayer.AddBreedPet(male);
        }

        GetMailItemRet IGameServiceImpl.GetNewSumRecharge(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetNewSumRecharge(index);
        }

        /// <summary>
        /// male and female are not read here. GetBreedEgg takes no arguments, so the egg depends on
        /// nothing passed in this request.
        /// </summary>
        PmMart IGameServiceImpl.GetRawEgg(PokemonPlayer pokemonPlayer, int male, int female)
        {
            return pokemonPlayer.GetBreedEgg();
        }

        /// <summary>
        /// Gym room, battle, reset and ranking calls return the player's tasks unawaited. Team
        /// edits and the turntable run synchronously.
        /// </summary>
        Task<List<GymInfo>> IGameServiceImpl.GetGymInfos(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetGymInfos();
        }

        Task<GymInfo> IGameServiceImpl.EnterGYMRoom(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.EnterGYMRoom(id);
        }

        /// <summary>
        /// Every leave that comes through this interface calls LeaveGYMRoom with true.
        /// </summary>
        bool IGameServiceImpl.LeaveGYMRoom(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.LeaveGYMRoom(true);
        }

        Task<GymInfo> IGameServiceImpl.ResetGYM(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.ResetGYM(id);
        }

        Task<GymInfo> IGameServiceImpl.StartGYMBattle(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.StartGYMBattle();
        }

        /// <summary>
        /// win, attack and hps are passed on, and the trailing false is fixed for this entry point.
        /// hps is the caller's list object, not a copy.
        /// </summary>
        Task<BattleEndRet> IGameServiceImpl.EndGYMBattle(PokemonPlayer pokemonPlayer, bool win, int attack, List<int> hps)
        {
            return pokemonPlayer.EndGYMBattle(win, attack, hps, false);
        }

        bool IGameServiceImpl.SetGymTeam(PokemonPlayer pokemonPlayer, int id, int pet)
        {
            return pokemonPlayer.SetGymTeam(id, pet);
        }

        /// <summary>
        /// on and off are passed to the player method in that order.
        /// </summary>
        bool IGameServiceImpl.SwapGYMTeamMember(PokemonPlayer pokemonPlayer, int id, int on, int off)
        {
            return pokemonPlayer.SwapGYMTeamMember(id, on, off);
        }

        bool IGameServiceImpl.SelectGYMTeam(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.SelectGYMTeam(id);
        }

        Task<GetRankListRet> IGameServiceImpl.GetGYMRankList(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetGYMRankList(id);
        }

        List<TurntableItem> IGameServiceImpl.GetGYMTurntableItems(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetGYMTurntableItems();
        }

        /// <summary>
        /// The draw takes no arguments, so its outcome rests entirely on the player method.
        /// </summary>
        DrawTurntableRet IGameServiceImpl.DrawGYMTurntable(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.DrawGYMTurntable();
        }

        BuyGYMBattleRet IGameServiceImpl.BuyGYMBattle(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyGYMBattle();
        }

        GetMailItemRet IGameServiceImpl.GetEveryDayRecharge(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetEveryDayRecharge(id);
        }

        /// <summary>
        /// A bare int comes back from the player method for the given id.
        /// </summary>
        int IGameServiceImpl.Conversions(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.Conversions(id);
        }

        GetMailItemRet IGameServiceImpl.GetVipGift(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetVipGift(id);
        }

        /// <summary>
        /// The name calls return the player's tasks unawaited. CheckSameName sends the proposed
        /// nickName with the gender flag, while Rename sends only the name.
        /// </summary>
        Task<string> IGameServiceImpl.DiceName(PokemonPlayer pokemonPlayer, bool male)
        {
            return pokemonPlayer.DiceName(male);
        }

        Task<string> IGameServiceImpl.CheckSameName(PokemonPlayer pokemonPlayer, string nickName, bool male)
        {
            return pokemonPlayer.CheckSameName(nickName, male);
        }

        Task<bool> IGameServiceImpl.Rename(PokemonPlayer pokemonPlayer, string nickName)
        {
            return pokemonPlayer.Rename(nickName);
        }

        /// <summary>
        /// Appointment, Christmas and player-level rewards all return GetSumRechargeRet, so the
        /// client reads them with one result shape.
        /// </summary>
        GetSumRechargeRet IGameServiceImpl.GetAppointmentGift(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetAppointmentGift(index);
        }

        GetMailItemRet IGameServiceImpl.GetTimingGift(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetTimingGift(id);
        }

        GetSumRechargeRet IGameServiceImpl.GetChristmasEve(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetChristmasEve(index);
        }
        GetSumRechargeRet IGameServiceImpl.GetPlayerLvReward(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetPlayerLvReward();
        }

        GetMailItemRet IGameServiceImpl.GetLvAc2(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetLvAc2(id);
        }

        /// <summary>
        /// Draw, upgrade and buy all return LuckZhuanPanRet, so after any of the three the client
        /// reads the wheel state from one shape.
        /// </summary>
        LuckZhuanPanRet IGameServiceImpl.DrawLuckZhuanPan(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.DrawLuckZhuanPan();
        }

        LuckZhuanPanRet IGameServiceImpl.UpgradeLuckZhuanPan(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.UpgradeLuckZhuanPan();
        }

        LuckZhuanPanRet IGameServiceImpl.BuyLuckZhuanPan(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.BuyLuckZhuanPan(index);
        }

        LearnTalentRet IGameServiceImpl.LearnTalent(PokemonPlayer pokemonPlayer, int id, int index)
        {
            return pokemonPlayer.LearnTalent(id, index);
        }

        /// <summary>
        /// Every call from this entry point passes true as ResetTalent's second argument. The
        /// player method's BuyShopItemRet is returned as is.
        /// </summary>
        BuyShopItemRet IGameServiceImpl.ResetTalent(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.ResetTalent(id, true);
        }

        /// <summary>
        /// The integral reward and the indexed reward are two independent calls. Nothing here ties
        /// an id to an index.
        /// </summary>
        YuandanReward IGameServiceImpl.GetYuandanRewardIntegral(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetYuandanRewardIntegral(id);
        }

        GetYuandanRewardRet IGameServiceImpl.GetYuandanReward(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetYuandanReward(index);
        }

        bool IGameServiceImpl.LockNewEquip(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.LockNewEquip(id);
        }

        /// <summary>
        /// Equip and unequip both answer with an int from the player method. Equip takes an item
        /// id, unequip a slot number.
        /// </summary>
        int IGameServiceImpl.EquipNewEquip(PokemonPlayer pokemonPlayer, int pet, int id)
        {
            return pokemonPlayer.EquipNewEquip(pet, id);
        }

        int IGameServiceImpl.UnequipNewEquip(PokemonPlayer pokemonPlayer, int pet, int slot)
        {
            return pokemonPlayer.UnequipNewEquip(pet, slot);
        }

        /// <summary>
        /// use is the caller's List&lt;int&gt;, handed over by reference with the pet and item id.
        /// </summary>
        UpgradeNewEquipRet IGameServiceImpl.UpgradeNewEquip(PokemonPlayer pokemonPlayer, int pet, int id, List<int> use)
        {
            return pokemonPlayer.UpgradeNewEquip(pet, id, use);
        }

        GetSevendaysRewardRet IGameServiceImpl.GetSevendaysReward(PokemonPlayer pokemonPlayer, int index)
        {
            return pokemonPlayer.GetSevendaysReward(index);
        }

        /// <summary>
        /// day and index are forwarded in that order.
        /// </summary>
        GetSevendaysRewardRet IGameServiceImpl.GetSevendaysTypeReward(PokemonPlayer pokemonPlayer, int day, int index)
        {
            return pokemonPlayer.GetSevendaysTypeReward(day,index);
        }

        /// <summary>
        /// The player parameter is named player here instead of pokemonPlayer but is used the same
        /// way.
        /// </summary>
        GetMailItemRet IGameServiceImpl.GetOneYuanRecharge(PokemonPlayer player, int type)
        {
            return player.GetOneYuanRecharge(type);
        }

        Item IGameServiceImpl.GetTreasureReward(PokemonPlayer pokemonPlayer, int repotId)
        {
            return pokemonPlayer.GetTreasureReward(repotId);
        }

        List<AllHuntData> IGameServiceImpl.OpenHunt(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.OpenHunt();
        }

        GetMailItemRet IGameServiceImpl.GetDailyVipGift(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetDailyVipGift(id);
        }

        /// <summary>
        /// The chosen pet id is forwarded, and the PvpInfo reflecting the player object's result is
        /// returned.
        /// </summary>
        PvpInfo IGameServiceImpl.SetPetPvpPm(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.SetPetPvpPm(id);
        }

        /// <summary>
        /// Declared async with no await, so the body runs synchronously on the calling thread and
        /// the result is wrapped in an already completed task. An exception from GetThroneInfo is
        /// stored in that task instead of being thrown at the call. Callers therefore see it only
        /// when they await.
        /// </summary>
        public async Task<ThroneDataRet> GetThroneInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetThroneInfo();
        }

        /// <summary>
        /// Same pattern as GetThroneInfo: with no await, EndThroneBattle runs inline. Its result or
        /// exception is carried by the returned task.
        /// </summary>
        public async Task<ThroneRet> EndThroneBattle(PokemonPlayer pokemonPlayer, bool win, int id, int rank)
        {
            return pokemonPlayer.EndThroneBattle(win, id, rank);
        }

        /// <summary>
        /// The member is spelled BuyThrnoeCount and forwards to BuyThroneCount. Callers must use
        /// the spelling declared here.
        /// </summary>
        public bool BuyThrnoeCount(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.BuyThroneCount();
        }

        /// <summary>
        /// Negative args are collapsed to -1 before forwarding, so the player method only ever sees
        /// -1 as a negative value. For example, args = -7 becomes -1 and args = -1 stays -1, while
        /// args = 0 or 3 passes through unchanged.
        /// </summary>
        public int[] SetThroneTeam(PokemonPlayer pokemonPlayer, int id, int pmId, int args)
        {
            if (args < 0)
            {
                args = -1;
            }
           
            return pokemonPlayer.SetThroneTeam(id, pmId, args);
        }

        /// <summary>
        /// Map info, record and speed all return MapRecordRet, so the client can refresh its map
        /// view from any of the three replies.
        /// </summary>
        public MapRecordRet GetMapInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetMapInfo();
        }

        /// <summary>
        /// nowId and deviousId are forwarded in that order.
        /// </summary>
        public MapRecordRet RecordMapData(PokemonPlayer pokemonPlayer, int nowId, int deviousId)
        {
            return pokemonPlayer.RecordMapData(nowId, deviousId);
        }

        public MapRecordRet MapSpeed(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.MapSpeed();
        }

        public List<OnHookPmStatus> OnCatchDiscardPm(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.OnCatchDiscardPm(id);
        }

        /// <summary>
        /// life is a float and goes through with no rounding or range check, together with the pm
        /// and item ids.
        /// </summary>
        public PmRefreshRet OnCatchSuccess(PokemonPlayer pokemonPlayer, int pmId, float life, int itemId)
        {
            return pokemonPlayer.OnCatchSuccess(pmId, life, itemId);
        }

        public GetMailItemRet GetGashapon(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetGashapon(id);
        }

        /// <summary>
        /// Opening the centre returns a list of ELFBagRet, and collecting one reward returns a
        /// single ELFBagRet of the same shape.
        /// </summary>
        public List<ELFBagRet> OpenElfCenter(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.OpenElfCenter();
        }

        public ELFBagRet GetElfCenterReward(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetElfCenterReward(id);
        }

        /// <summary>
        /// win and revenge are forwarded as given.
        /// </summary>
        public TreasureEndRet AttackTreasureEnd(PokemonPlayer pokemonPlayer, bool win, bool revenge)
        {
            return pokemonPlayer.AttackTreasureEnd(win, revenge);
        }

        /// <summary>
        /// Unlike the throne calls, this method awaits the player's task. A fault from
        /// GetTreasureBattleStart is rethrown at this await and then carried by the task this
        /// method returns.
        /// </summary>
        public async Task<BattleStartRet> GetTreasureBattleStart(PokemonPlayer pokemonPlayer, int mineTeamid, int treasureId, PlayerKey player)
        {
            return await pokemonPlayer.GetTreasureBattleStart(mineTeamid, treasureId, player);
        }

        public List<AllWorldTreasure> GetTreasureInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetTreasureInfo();
        }

        /// <summary>
        /// pid names the other player by PlayerKey, and the matching treasure list comes from the
        /// player object.
        /// </summary>
        public List<AllWorldTreasure> GetTreasureRevenge(PokemonPlayer pokemonPlayer, PlayerKey pid)
        {
            return pokemonPlayer.GetTreasureRevenge(pid);
        }

        /// <summary>
        /// on and off are passed to SetTreasureTeam in that order, the same pattern as
        /// SwapGYMTeamMember.
        /// </summary>
        public bool SetTreasureTeam(PokemonPlayer pokemonPlayer, int id, int on, int off)
        {
            return pokemonPlayer.SetTreasureTeam(id,on,off);
        }

        public TreasurePlayer GetTreasurePlayerInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetTreasurePlayerInfo();
        }

        /// <summary>
        /// This is the only member here that changes shared state itself: it removes the player
        /// from WordTreasure.OpenTreasurePlayers instead of calling the player object. The result
        /// of Remove is discarded, so whether the player was in the collection is not reported.
        /// </summary>
        public void ExitTreasure(PokemonPlayer pokemonPlayer)
        {
            WordTreasure.OpenTreasurePlayers.Remove(pokemonPlayer);
        }

        public bool GetCreateShortcut(PokemonPlayer pokemonPlayer, int type)
        {
            return pokemonPlayer.GetCreateShortcut(type);
        }

        public PmInfoData GetCatchPoKemon(PokemonPlayer pokemonPlayer, int PmId)
        {
            return null;
        }

        public LearnTalentRet UnlockTalent(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.UnlockTalent(id);
        }

        /// <summary>
        /// pmids is the caller's list, handed over by reference along with the talent id.
        /// </summary>
        public LearnTalentRet UnlockLastTalent(PokemonPlayer pokemonPlayer, int id, List<int> pmids)
        {
            return pokemonPlayer.UnlockLastTalent(id, pmids);
        }

        public List<ThronePmsTeam> GetThroneRank(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetThroneRank();
        }

        public PmRefreshRet GetAllCatchPm(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetAllCatchPm();
        }

        /// <summary>
        /// win and pmid are forwarded as given, and the BattleEndRet comes from the player method.
        /// </summary>
        public BattleEndRet EndChallenge(PokemonPlayer pokemonPlayer, bool win, int pmid)
        {
            return pokemonPlayer.EndChallenge(win, pmid);
        }

        /// <summary>
        /// Callers receive a ServiceException with code -1 instead of a result, and num is never
        /// read.
        /// </summary>
        public GetMailItemRet GetNoviceReward(PokemonPlayer pokemonPlayer, int num)
        {
            // No request id reaches this member and no table holds novice stage rewards.
            throw new ServiceException(-1, "novice reward is not served");
        }

        public MythicalInfo StartChallenge(PokemonPlayer pokemonPlayer, int pmid)
        {
            return pokemonPlayer.StartChallenge(pmid);
        }

        /// <summary>
        /// Awaits the player's level task, so any fault surfaces at this await and is carried by
        /// the returned task.
        /// </summary>
        public async Task<LevelDataRet> GetLevelInfo(PokemonPlayer pokemonPlayer)
        {
            
            return await pokemonPlayer.GetLevelInfo();
        }

        public bool UnLockTreasureTeam(PokemonPlayer pokemonPlayer, int teamId)
        {
            return pokemonPlayer.UnLockTreasureTeam(teamId);
        }
        /// <summary>
        /// Refreshing and reading the fragments shop both return FragmentsShopInfo, so the client
        /// can redraw the shop from either reply.
        /// </summary>
        public FragmentsShopInfo RefreshFragmentsShop(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.RefreshFragmentsShop();
        }

        public BuyShopItemRet BuyPmFragment(PokemonPlayer pokemonPlayer, int id, int itemId)
        {
            return pokemonPlayer.BuyPmFragment(id, itemId);
        }

        /// <summary>
        /// packageNmae and type are forwarded unchanged.
        /// </summary>
        public bool GetMosdkGift(PokemonPlayer pokemonPlayer, string packageNmae, int type)
        {
            return pokemonPlayer.GetMosdkGift(packageNmae, type);
        }

        public FragmentsShopInfo GetFragmentsShopInfo(PokemonPlayer pokemonPlayer)
        {
            return pokemonPlayer.GetFragmentsShopInfo();
        }

        /// <summary>
        /// This is an explicit implementation among the public members, so GetWbVipItem is only
        /// reachable through an IGameServiceImpl reference.
        /// </summary>
        List<PlayerGiftBag> IGameServiceImpl.GetWbVipItem(PokemonPlayer pokemonPlayer, int id)
        {
            return pokemonPlayer.GetWbVipItem(id);
        }

        /// <summary>
        /// Returns an Item rather than a status flag. Its contents are decided by the player method
        /// for the given teamId.
        /// </summary>
        public Item ClearTreasureTime(PokemonPlayer pokemonPlayer, int teamId)
        {
            return pokemonPlayer.ClearTreasureTime(teamId);
        }
    }
}
