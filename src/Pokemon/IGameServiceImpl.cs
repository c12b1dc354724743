/*
 * Declares the game operations that request stubs dispatch to, grouped by feature with regions and
 * short comments. Every member takes the calling PokemonPlayer first, which a stub gets by casting
 * its session's GetSession() value. A stub reads the remaining parameters from the request body in
 * declaration order and writes the return value after a success code, so return types double as
 * reply payloads. Implementations report refused requests by throwing ServiceException, whose code
 * and message reach the client; any other exception is reduced to code -1 and a generic message.
 * Members returning Task are awaited by async stubs.
 */
using System;
using System.Collections.Generic;
using EasyGame;
using Game;
using Pokemon.Protocol;
using System.Threading.Tasks;

namespace Pokemon
{
    /// <summary>
    /// RebornPokemons through BuyThrnoeCount are also declared in the smaller IGameServiceImpl
    /// declaration with the same parameter and return types, differing only in parameter names.
    /// </summary>
    public interface IGameServiceImpl
    {
        /// <summary>
        /// Login and CreateRole both produce a LoginResult task, so the client gets the same reply
        /// shape whether it signs in or creates a role. CreateRole additionally carries the name,
        /// role and pm values.
        /// </summary>
        Task<LoginResult> Login(PokemonPlayer pokemonPlayer);
        Task<LoginResult> CreateRole(PokemonPlayer pokemonPlayer, String name, int role, int pm);

        //挂机
        OnHookPmStatus OnhookCatchPm(PokemonPlayer pokemonPlayer, int pmId);
        /// <summary>
        /// OnhookGetItem takes a whole Item rather than an id. Its GetMailItemRet reply is the same
        /// type returned by mail claims, reward claims and item use.
        /// </summary>
        GetMailItemRet OnhookGetItem(PokemonPlayer pokemonPlayer,Item item);
        /// <summary>
        /// GetOnhook takes an int named item, unlike OnhookGetItem, which takes an Item object.
        /// </summary>
        OnhookResult GetOnhook(PokemonPlayer pokemonPlayer,int item);

        //灵兽跟随
        bool SetFollow(PokemonPlayer pokemonPlayer,int slot, int id);
        /// <summary>
        /// SetOnhookMap and SetFollow report their outcome only as a bool. A failure that needs a
        /// code and message still has to be thrown as ServiceException, since a bool reply carries
        /// neither.
        /// </summary>
        bool SetOnhookMap(PokemonPlayer pokemonPlayer,int id);

        /// <summary>
        /// SetIcon returns nothing, so success is signalled only by the absence of an exception.
        /// The icon arrives as a String.
        /// </summary>
        void SetIcon(PokemonPlayer pokemonPlayer,String icon);

        //阵形

        bool UpgradeFormation(PokemonPlayer pokemonPlayer,int formation);

        /// <summary>
        /// SetFormationConfig takes a formation number and a list of GridConfig entries.
        /// AddBattleTeam takes a single GridConfig, so both use the same grid description type.
        /// </summary>
        bool SetFormationConfig(PokemonPlayer pokemonPlayer,int formation, List<GridConfig> config);

        //开启技能
        bool MasterSkill(PokemonPlayer pokemonPlayer,int pmID, int replacedSkillSlot, int skillID);

        //使用技能书
        bool UseSkillBook(PokemonPlayer pokemonPlayer,int pmID, int replacedSkillSlot, int skillBookID);
        
        //下阵
        bool OffBattleTeam(PokemonPlayer pokemonPlayer,int id, int slot);

        //上阵
        bool AddBattleTeam(PokemonPlayer pokemonPlayer,GridConfig config);

        //替换
        bool ReplaceBattleTeam(PokemonPlayer pokemonPlayer,int target, int src);
        //交换
        bool SwapPmSlot(PokemonPlayer pokemonPlayer,int src, int target);

        //系统消息邮件
		Task<List<MailItem>> GetMails(PokemonPlayer pokemonPlayer);

        //领取邮件奖励
        GetMailItemRet GetMailItem(PokemonPlayer pokemonPlayer,int id);
        //一键领取邮件奖励
        GetMailItemRet GetMailItems(PokemonPlayer pokemonPlayer);

        //发言
        void SendMessage(PokemonPlayer pokemonPlayer,int channel, String content);

        //成长分升级
        UpgradePmRet UpgradePm(PokemonPlayer pokemonPlayer,int id, int count);

        //亲密度升级
        UpgradePmLoveLvRet UpgradePmLoveLv(PokemonPlayer pokemonPlayer,int id, List<Item> items);

        //使用性格刻印
        PokemonStats PromoteEffort(PokemonPlayer pokemonPlayer,int id, int type, int count);


        //重洗个体
        PokemonStats FreshIv(PokemonPlayer pokemonPlayer,int id, int type, List<int> locked);


        //保存重洗条目
        PokemonStats SaveFreshIv(PokemonPlayer pokemonPlayer);
        
        
        //进化
       
        PmInfoData Evolve(PokemonPlayer pokemonPlayer,int id);
        

        //排序
        
        List<PmInfoData> SortPokemonsBy(PokemonPlayer pokemonPlayer,SortType sortType);

        //使用物品。 比如回复药水
        
        GetMailItemRet UseItem(PokemonPlayer pokemonPlayer, int id, int count);

        //从背包装备牙刷
        
        bool EquipBring(PokemonPlayer pokemonPlayer,int id, int slot, int equip);

        //将牙刷放到背包
        void UnequipBring(PokemonPlayer pokemonPlayer,int id, int slot);

        //对牙刷进行升级
        
        UpgradeBringRet UpgradeBring(PokemonPlayer pokemonPlayer,int id, int type);

        /// <summary>
        /// UpgradeBadge, BuyRole, SetRole and SetTitle each take one int after the player and
        /// answer with a bool.
        /// </summary>
        bool UpgradeBadge(PokemonPlayer pokemonPlayer,int id);
        


        bool BuyRole(PokemonPlayer pokemonPlayer,int role);

        bool SetRole(PokemonPlayer pokemonPlayer,int role);
        
        
        /// <summary>
        /// BuyVipItem is keyed by a level rather than an item id, and returns the GetMailItemRet
        /// reward shape.
        /// </summary>
        GetMailItemRet BuyVipItem(PokemonPlayer pokemonPlayer,int level);

        bool SetTitle(PokemonPlayer pokemonPlayer,int title);

        //刷新性格
        Nature RefreshCharacter(PokemonPlayer pokemonPlayer,int id);

        //提升星级
        bool UpgradePmStar(PokemonPlayer pokemonPlayer, int id, List<int> pmIds);

        //升星进化
        bool SuperEvolve(PokemonPlayer pokemonPlayer, int id, int index);

        //合成牙刷碎片
        List<Item> UpgradeBrings(PokemonPlayer pokemonPlayer);


        //升级装备等级
        PlayerEquip UpgradePlayerEquip(PokemonPlayer pokemonPlayer, int id, int count);

        //升级装备星级
        PlayerEquip EnchantingPlayerEquip(PokemonPlayer pokemonPlayer, int id, List<Item> items);

        //穿翅膀
        bool EquipWing(PokemonPlayer pokemonPlayer, int id);

        //升级翅膀
        PlayerOrna UpgradeWing(PokemonPlayer pokemonPlayer, int id, int count);

        //穿饰品
        bool EquipOrna(PokemonPlayer pokemonPlayer, int id);

        //升级饰品
        PlayerOrna UpgradeOrna(PokemonPlayer pokemonPlayer, int id, int count);

        //开启跟随栏
        bool OpenFollowSlot(PokemonPlayer pokemonPlayer);

        //精炼装备
        PlayerEquip RefinePlayerEquip(PokemonPlayer pokemonPlayer, int id, int count);

        //神之币兑换宠物
        BuyShopItemRet REvolve(PokemonPlayer pokemonPlayer, int id);

        //扭蛋
        GashaponRet Gashapon(PokemonPlayer pokemonPlayer, int id);



        #region 副本


        //结束一局战斗
        BattleEndRet EndBattle(PokemonPlayer pokemonPlayer,int seed, int level, bool win, List<int> pokemons, List<BattleOperation> ops);

        /// <summary>
        /// EndTowerBattle receives only the win flag, whereas EndBattle also receives seed, level,
        /// pokemons and ops. Both return BattleEndRet.
        /// </summary>
        BattleEndRet EndTowerBattle(PokemonPlayer pokemonPlayer,bool win);

        bool BackTower(PokemonPlayer pokemonPlayer);

        //挂机副本
        Item StartOnhookLegendary(PokemonPlayer pokemonPlayer);
        
        /// <summary>
        /// EndOnhookLegendary follows the same Start/End naming as StartOnhookLegendary. The start
        /// call returns a single Item, and the end call takes only the win flag and returns
        /// BattleEndRet.
        /// </summary>
        BattleEndRet EndOnhookLegendary(PokemonPlayer pokemonPlayer,bool win);

        #endregion



        #region 铁血（精英） battle 模式

        //更新我的战斗前状态
        void UpdatePreBattle(PokemonPlayer pokemonPlayer);
        
        //极速战斗
        BattleEndRet EndQuickBattle(PokemonPlayer pokemonPlayer);

        //进入战斗前的剧情节点
        bool StartEngageWith(PokemonPlayer pokemonPlayer, PlayerKey rival);

        //从剧情节点返回战斗窗口
        Task<BattleEndRet> EndEngageWith(PokemonPlayer pokemonPlayer, bool win, PlayerKey rival);

        #endregion

        #region 简易 battle 模式

        /// <summary>
        /// StartBattle takes nothing beyond the player. EndSpecialBattle takes the same seed,
        /// level, win, pokemons and ops arguments as EndBattle but returns SpecialBattleEndRet.
        /// </summary>
        BattleStartParam StartBattle(PokemonPlayer pokemonPlayer);

        SpecialBattleEndRet EndSpecialBattle(PokemonPlayer pokemonPlayer,int seed, int level, bool win, List<int> pokemons, List<BattleOperation> ops);

        //购买挑战次数
        bool BuySpecialCopyCount(PokemonPlayer pokemonPlayer);

        //购买挑战次数
        bool BuyTowerBattleCount(PokemonPlayer pokemonPlayer);

        //一键扫荡
        BattleEndRet SweepTower(PokemonPlayer pokemonPlayer);

        #endregion


        #region 竞技场

        //刷新匹配列表
        Task<List<PvpCompetitorInfo>> RefreshPvPMatchList(PokemonPlayer pokemonPlayer,bool force,PvpType type);

        //PvP战斗结束
        PvpInfo EndPvPBattle(PokemonPlayer pokemonPlayer,bool win, PlayerKey rivalKey, PvpType type);

        //获取PvP信息
        Task<GetPvPInfoRet> GetPvPInfo(PokemonPlayer pokemonPlayer);

        //购买pvp战斗次数
        bool BuyPvPBattleCount(PokemonPlayer pokemonPlayer,PvpType type);

        #endregion


        #region 商店


        //刷新商店
        ShopInfo RefreshShop(PokemonPlayer pokemonPlayer,int shop);

        //购买商店物品
        BuyShopItemResult BuyShopItem(PokemonPlayer pokemonPlayer,int shop, int id, int count);
        
        //召回
        
        List<Item> CallbackPokemons(PokemonPlayer pokemonPlayer,List<int> ids);


        #endregion

        //兑换精灵
        PmInfoData ExchangePokemon(PokemonPlayer pokemonPlayer,int id);

        /// <summary>
        /// StartHunt carries a useSuccedaneum flag alongside the id. Hunt takes a pmId and an
        /// itemId and returns PmInfoData.
        /// </summary>
        bool StartHunt(PokemonPlayer pokemonPlayer, int id, bool useSuccedaneum);

        PmInfoData Hunt(PokemonPlayer pokemonPlayer, int pmId, int itemId);

        bool BuyItem(PokemonPlayer pokemonPlayer, int itemId, int itemCount);

        BuyShopItemRet BuyTowerShopItem(PokemonPlayer pokemonPlayer, int id, int count);

        /// <summary>
        /// EnterFam, FamDice, FamEventLoot and SweepFam share the Fam prefix. FamDice returns a
        /// bare int, and FamEventLoot builds a BattleEndRet from a win flag and a click value.
        /// </summary>
        FamLvInfo EnterFam(PokemonPlayer pokemonPlayer, int lv);

        int FamDice(PokemonPlayer pokemonPlayer, int num);

        BattleEndRet FamEventLoot(PokemonPlayer pokemonPlayer, bool win, int click);

        bool BuyActivityBattleCount(PokemonPlayer pokemonPlayer);

        BattleEndRet EndActivityBattle(PokemonPlayer pokemonPlayer, bool win, int id);

        BattleEndRet SweepFam(PokemonPlayer pokemonPlayer);

        /// <summary>
        /// GMHelped takes only the player and returns nothing, so the caller can only observe
        /// failure as an exception.
        /// </summary>
        void GMHelped(PokemonPlayer pokemonPlayer);


        #region 好友相关
        /// <summary>
        /// Most friend members return tasks. IgnoreFriendNotice and RemoveFriend are void, and
        /// SetAssist and SetAssistFriend return bool synchronously.
        /// </summary>
        Task<List<PlayerInfo>> GetCommendFriends(PokemonPlayer pokemonPlayer);

        Task<FriendCommentRet> RefreshCommendFriends(PokemonPlayer pokemonPlayer);

        Task<List<PlayerInfo>> LoadFriendNotices(PokemonPlayer pokemonPlayer);

        /// <summary>
        /// ApplyAddFriend and ApointAddFriend both target another player by PlayerKey. The first
        /// yields a bool task and the second a FriendInfo task.
        /// </summary>
        Task<bool> ApplyAddFriend(PokemonPlayer pokemonPlayer, PlayerKey fkey);

        void IgnoreFriendNotice(PokemonPlayer pokemonPlayer, PlayerKey fkey);

        Task<FriendInfo> ApointAddFriend(PokemonPlayer pokemonPlayer, PlayerKey fkey);

        Task<List<FriendInfo>> LoadFriends(PokemonPlayer pokemonPlayer);

        void RemoveFriend(PokemonPlayer pokemonPlayer, PlayerKey fkey);

        //好友助战
        bool SetAssist(PokemonPlayer pokemonPlayer, int id);

        //友情助战
        bool SetAssistFriend(PokemonPlayer pokemonPlayer, PlayerKey fkey);

        /// <summary>
        /// LoadIAssist returns a list of PlayerInfo. FriendAssist below returns a plain Task, which
        /// carries no result value to serialize.
        /// </summary>
        Task<List<PlayerInfo>> LoadIAssist(PokemonPlayer pokemonPlayer);
        
        //遇怪协助
        Task FriendAssist(PokemonPlayer pokemonPlayer);
        
        #endregion

        //查看角色详情
        Task<PlayerDetail> QueryPlayerDetail(PokemonPlayer pokemonPlayer, PlayerKey key);

        /// <summary>
        /// GetRankList is selected by RankType. GetRetRankList, further down, has the same
        /// parameter and return types.
        /// </summary>
        Task<GetRankListRet> GetRankList(PokemonPlayer pokemonPlayer,RankType rankType);

        Task<List<MapPlayer>> GetMapPlayers(PokemonPlayer pokemonPlayer);

        /// <summary>
        /// LoadActivities, GetActivityInfo and GetActivityReward are synchronous. GetActivityReward
        /// selects its reward by ActivityType plus an id.
        /// </summary>
        List<Activity> LoadActivities(PokemonPlayer pokemonPlayer);

        ActivityInfo GetActivityInfo(PokemonPlayer pokemonPlayer);

        GetMailItemRet GetActivityReward(PokemonPlayer pokemonPlayer,ActivityType type, int id);

        /// <summary>
        /// GetHuoZhuanPan answers with a bare int rather than a reply object.
        /// </summary>
        int GetHuoZhuanPan(PokemonPlayer pokemonPlayer);
        
        /// <summary>
        /// GetQuests filters by QuestCategory. GetQuestReward, GetActiveReward, GetSignReward and
        /// GetFunctionOpenReward all return GetMailItemRet.
        /// </summary>
        List<Quest> GetQuests(PokemonPlayer pokemonPlayer,QuestCategory category);
        
        GetMailItemRet GetQuestReward(PokemonPlayer pokemonPlayer,int id);

        GetMailItemRet GetActiveReward(PokemonPlayer pokemonPlayer,int id);

        GetMailItemRet GetSignReward(PokemonPlayer pokemonPlayer);

        bool BuyGrowthPlan(PokemonPlayer pokemonPlayer);

        GetMailItemRet GetFunctionOpenReward(PokemonPlayer pokemonPlayer);

        SignInfo GetSignInfo(PokemonPlayer pokemonPlayer);


        // 公会相关
        Task<GuildBaseInfo> CreateGuild(PokemonPlayer pokemonPlayer, int icon, GuildBuildingType buildingType, string name);

        /// <summary>
        /// Dissolve and QuitGuild are void, so a refused request can reach the client only as a
        /// thrown ServiceException.
        /// </summary>
        void Dissolve(PokemonPlayer pokemonPlayer);

        //申请加入公会
        bool ApplyJoinGuild(PokemonPlayer pokemonPlayer, int id);

        //是否同意申请
        Task<bool> ApproveJoinGuild(PokemonPlayer pokemonPlayer, PlayerKey key, bool approve);

        //退出公会
        void QuitGuild(PokemonPlayer pokemonPlayer);

        //获取公会基础信息
        GuildBaseInfo GetGuildBaseInfo(PokemonPlayer pokemonPlayer);

        /// <summary>
        /// The guild application, message, journal and member queries return plain lists
        /// synchronously. In the guild area only CreateGuild, ApproveJoinGuild and GetGuildBossRank
        /// return tasks.
        /// </summary>
        List<PlayerInfo> GetGuildApplicationList(PokemonPlayer pokemonPlayer);

        List<Message> GetGuildMessageList(PokemonPlayer pokemonPlayer);

        List<GuildJournal> GetGuildJournal(PokemonPlayer pokemonPlayer);

        //捐献
        bool Donate(PokemonPlayer pokemonPlayer, GuildBuildingType buildingType, DonateType donateType);

        List<GuildMemberInfo> GetGuildMemberList(PokemonPlayer pokemonPlayer);

        //留言
        void LeaveMessage(PokemonPlayer pokemonPlayer, string content);

        /// <summary>
        /// SetNotice and SetDeclaration take free text and return nothing, like LeaveMessage.
        /// </summary>
        void SetNotice(PokemonPlayer pokemonPlayer, string notice);

        void SetDeclaration(PokemonPlayer pokemonPlayer, string dec);

        //公会列表
        List<GuildBaseInfo> GetGuildList(PokemonPlayer pokemonPlayer);

        //公会详情
        GuildBaseInfo QueryGuildInfo(PokemonPlayer pokemonPlayer, int guildId);

        // 任命
        bool Appoint(PokemonPlayer pokemonPlayer, PlayerKey pk, GuildPositionType position);


        #region 公会boss

        /// <summary>
        /// OpenGuildBoss, EnterGuildBoss and EndGuildBoss each return GuildBossInfo. The enter and
        /// end calls also name a PlayerKey, and EndGuildBoss carries a list of double attack
        /// values.
        /// </summary>
        GuildBossInfo OpenGuildBoss(PokemonPlayer pokemonPlayer, int id);

        GuildBossInfo EnterGuildBoss(PokemonPlayer pokemonPlayer, PlayerKey pk, int id);

        GuildBossInfo EndGuildBoss(PokemonPlayer pokemonPlayer, PlayerKey pk, int id, List<double> attack);

        Task<GetRankListRet> GetGuildBossRank(PokemonPlayer pokemonPlayer, PlayerKey pk, int bossId);

        List<GuildBossInfo> GetGuildBossList(PokemonPlayer pokemonPlayer);

        bool SendGuildBossReward(PokemonPlayer pokemonPlayer, int bossId);

        /// <summary>
        /// LeavePokemon and TakeBackPokemon are both keyed by an int id. They return
        /// LeavePokemonInfo and PmInfoData respectively.
        /// </summary>
        LeavePokemonInfo LeavePokemon(PokemonPlayer pokemonPlayer, int id);

        PmInfoData TakeBackPokemon(PokemonPlayer pokemonPlayer, int id);

        bool BuyGuildBossCount(PokemonPlayer pokemonPlayer);

        #endregion


        #region 公会捐献科技

        /// <summary>
        /// DonatePersonalScience and DonateGuildScience take the same type and count arguments and
        /// return the same DonateScienceRet.
        /// </summary>
        DonateScienceRet DonatePersonalScience(PokemonPlayer pokemonPlayer, int type, int count);

        DonateScienceRet DonateGuildScience(PokemonPlayer pokemonPlayer, int type, int count);

        #endregion


        // 改名
        string CheckGuildName(PokemonPlayer pokemonPlayer, string name);

        //更换图标
        void ChangeGuildIcon(PokemonPlayer pokemonPlayer, int icon);

        /// <summary>
        /// GetCDKey is asynchronous and takes the code as text. Its reward reply is a
        /// GetMailItemRet wrapped in a Task.
        /// </summary>
        Task<GetMailItemRet> GetCDKey(PokemonPlayer pokemonPlayer, string code);


        /// <summary>
        /// GetFocusGift takes a bool named mail rather than an id.
        /// </summary>
        GetMailItemRet GetFocusGift(PokemonPlayer pokemonPlayer, bool mail);

        bool Share(PokemonPlayer pokemonPlayer);

        GetMailItemRet GetShareGift(PokemonPlayer pokemonPlayer, int id);

        GetMailItemRet GetSumRechargeGift(PokemonPlayer pokemonPlayer, int index);

        GetMailItemRet GetDiamondSpendGif(PokemonPlayer pokemonPlayer, int id);

        GetMailItemRet GetFlashElfGif(PokemonPlayer pokemonPlayer, int id);

        // 应用宝特权礼包
        GetMailItemRet BuyPremiumPacks(PokemonPlayer pokemonPlayer, int id);

        //领取渠道 累计充值奖励
        GetSumRechargeRet GetRechargeElfin(PokemonPlayer pokemonPlayer, int index);

        //领取平安夜活动礼包
        GetSumRechargeRet GetChristmasEve(PokemonPlayer pokemonPlayer, int index);


        #region 仇敌复仇

        /// <summary>
        /// SignEnemy is the only asynchronous member of the rival group. DeleteEnemy returns bool,
        /// Plunder returns an int, and GetRivalList returns the list synchronously.
        /// </summary>
        Task<Rival> SignEnemy(PokemonPlayer pokemonPlayer, PlayerKey pk);

        bool DeleteEnemy(PokemonPlayer pokemonPlayer, PlayerKey pk);

        int Plunder(PokemonPlayer pokemonPlayer, PlayerKey pk);

        List<Rival> GetRivalList(PokemonPlayer pokemonPlayer);




        #endregion

        /// <summary>
        /// SetNewGuideNumber is void and takes a single int.
        /// </summary>
        void SetNewGuideNumber(PokemonPlayer pokemonPlayer, int num);

        GetMailItemRet GetDailyDiamondSpendGift(PokemonPlayer pokemonPlayer, int id);
        GetMailItemRet GetDailyRechargedGift(PokemonPlayer pokemonPlayer, int id);

        List<AssistInfo> GetAttackedList(PokemonPlayer pokemonPlayer);

        GetMailItemRet GetOneYuanRecharge(PokemonPlayer pokemonPlayer, int type);

        #region 巧克力挖矿

        /// <summary>
        /// The mining members address cells by hang and lie coordinates. DigMining also carries a
        /// useItem flag.
        /// </summary>
        MiningInfo GetMiningInfo(PokemonPlayer pokemonPlayer);

        MiningInfo ChangeMiningFloor(PokemonPlayer pokemonPlayer, int level);

        DigMiningRet DigMining(PokemonPlayer pokemonPlayer, int hang,int lie, bool useItem);

        //挖取奖励
        Item PickMining(PokemonPlayer pokemonPlayer, int hang, int lie);

        /// <summary>
        /// PickAllMining takes the Item list itself as input and returns a list of Item.
        /// </summary>
        List<Item> PickAllMining(PokemonPlayer pokemonPlayer, List<Item> digs);

        //占领
        MiningOccupy OccupyMining(PokemonPlayer pokemonPlayer, int hang, int lie);

        //获取占领奖励
        Item PickOccupyMining(PokemonPlayer pokemonPlayer, int id);

        //击杀膜拜之象
        bool KillMiningBoss(PokemonPlayer pokemonPlayer, int hang, int lie);

        /// <summary>
        /// StartAutoDig returns a value whose type is also named StartAutoDig; count is its only
        /// argument.
        /// </summary>
        StartAutoDig StartAutoDig(PokemonPlayer pokemonPlayer, int count);

        //购买探索力
        bool BuyTansuoli(PokemonPlayer pokemonPlayer);

        bool BuyBomb(PokemonPlayer pokemonPlayer);


        #endregion

        // 神秘商店
        MysteryShopRefreshRet RefreshMysteryShop(PokemonPlayer pokemonPlayer, bool refresh);

        /// <summary>
        /// BuyMysteryShopItem selects by index rather than by item id.
        /// </summary>
        BuyShopItemRet BuyMysteryShopItem(PokemonPlayer pokemonPlayer, int index);


        // 指引
        GetMailItemRet GetDailyRechargeGiftReward(PokemonPlayer pokemonPlayer, int id);
        GetMailItemRet GetPlayerLvReachGift(PokemonPlayer pokemonPlayer, int id);

        // 财神的兔子，超值礼包
        BuyShopItemRet GetMammonRabbitGift(PokemonPlayer pokemonPlayer, int id);

        // 兑换维纳斯碎片
        BuyShopItemRet SwapDebris(PokemonPlayer pokemonPlayer, int id, int index);

        //领取装备背包宝石
        BuyShopItemRet RecoverPlayerItem(PokemonPlayer pokemonPlayer, List<Item> items);

        /// <summary>
        /// UpgradePetTypeAttributeLv carries a useItem flag, as DigMining and ResetArtifact do.
        /// </summary>
        UpgradePetTypeAttributeLvRet UpgradePetTypeAttributeLv(PokemonPlayer pokemonPlayer, int id, bool useItem);

        //设置辅助武功
        PokemonStats SetHelp(PokemonPlayer pokemonPlayer, int slot, int id);

        // 领取 精灵集合礼包
        BuyShopItemRet GetCollentReward(PokemonPlayer pokemonPlayer, int id);

        // 离线挂机
        BattleEndRet GetOnlineReward(PokemonPlayer pokemonPlayer);

        bool SetSkillSetting(PokemonPlayer pokemonPlayer, int pmId, int slot, int sort);

        // 礼包 领取开服有礼 
        GetMailItemRet GetFesLoginReward(PokemonPlayer pokemonPlayer, int days);

        /** New Battle Methods begin**/

        bool CheckBattlePms(PokemonPlayer pokemonPlayer, List<PmInfoData> pms, PokemonStats stats);
        /** New Battle Methods end**/

        List<TDungeonsMonsters> GetTDungeonsMonsters(PokemonPlayer pokemonPlayer, int dungeonId);

        /// <summary>
        /// GetTDungeon and GetTDungeonsMonsters both select by dungeonId. One returns a single
        /// TDungeon and the other a list of TDungeonsMonsters.
        /// </summary>
        TDungeon GetTDungeon(PokemonPlayer pokemonPlayer, int dungeonId);

        #region 水晶联赛


        /// <summary>
        /// Of the rank PvP members, SignUpRankPvP, Classification, StartRankPvP and EndRankPvPWith
        /// return tasks. The info getter and both member list getters are synchronous.
        /// </summary>
        RankPvPInfo GetRankPvPInfo(PokemonPlayer pokemonPlayer);
        Task<RankPvPMemberInfo> SignUpRankPvP(PokemonPlayer pokemonPlayer);
        Task<RankPvPMemberInfo> Classification(PokemonPlayer pokemonPlayer, bool win);
        Task<PlayerDetail> StartRankPvP(PokemonPlayer pokemonPlayer);
        Task<RankPvPMemberInfo> EndRankPvPWith(PokemonPlayer pokemonPlayer, PlayerKey rival, bool win);
        List<RankPvPMemberInfo> GetJinJiMembers(PokemonPlayer pokemonPlayer);
        List<RankPvPMemberInfo> GetSignUpMembers(PokemonPlayer pokemonPlayer);

        #endregion

        #region 家园系统

        /// <summary>
        /// Furniture calls return UpMakeFurnitureRet, and artifact make, upgrade and recycle calls
        /// return UpMakeArtifactRet. EquipArtifact returns bool and ResetArtifact returns
        /// ArtifactInfoData instead.
        /// </summary>
        MyHomeInfo GetMyHomeInfo(PokemonPlayer pokemonPlayer);

        UpgradeHomeRet UpgradeHome(PokemonPlayer pokemonPlayer);

        //锻造家具
        UpMakeFurnitureRet MakeFurniture(PokemonPlayer pokemonPlayer, int id);
        
        //升级家具
        UpMakeFurnitureRet UpgradeFurniture(PokemonPlayer pokemonPlayer, int id);

        //家具扭蛋
        GashaponRet  FGashapon(PokemonPlayer pokemonPlayer, int id);
        //觅命
        GetMailItemRet FSearch(PokemonPlayer pokemonPlayer);

        //保存摆放
        bool SavePlaced(PokemonPlayer pokemonPlayer, List<FurnitureInfoData> placed);

        //锻造神器
        UpMakeArtifactRet MakeArtifact(PokemonPlayer pokemonPlayer, int id);

        //神器升级
        UpMakeArtifactRet UpgradeArtifactLv(PokemonPlayer pokemonPlayer, int id, List<Item> items);

        //神器进阶
        UpMakeArtifactRet UpgradeArtifactStar(PokemonPlayer pokemonPlayer, int id);
        
        //分解家具
        UpMakeFurnitureRet RecycleFurniture(PokemonPlayer pokemonPlayer, int id);

        //装备神器
        bool EquipArtifact(PokemonPlayer pokemonPlayer, int pmId, int artifactId);

        //重置全属性
        ArtifactInfoData ResetArtifact(PokemonPlayer pokemonPlayer, int artifactId, bool useItem);

        //回收神器
        UpMakeArtifactRet RecycleArtifact(PokemonPlayer pokemonPlayer, int id);

        #endregion


        #region 孵蛋

        /// <summary>
        /// UpdateFollowLove takes only the player and returns a list of UpdateFollowLoveRet.
        /// </summary>
        List <UpdateFollowLoveRet> UpdateFollowLove(PokemonPlayer pokemonPlayer);
        //解锁格子
        bool Unlockgrid(PokemonPlayer pokemonPlayer);
        //孵蛋 开始计时
        bool StartIncubation(PokemonPlayer pokemonPlayer, int gridId, int id);
        //领取蛋
        PmInfoData Getpm(PokemonPlayer pokemonPlayer, int gridId);

        #endregion

        #region 10周年活动

        GetTDecenniumGiftRet GetTDecenniumGift(PokemonPlayer pokemonPlayer, int id);
        #endregion

        #region 地下铁

        //开启地下铁
        int UpgradeSubway(PokemonPlayer pokemonPlayer);

        //购买战斗次数
        BuyBattleSubwayRet BuyBattleSubway(PokemonPlayer pokemonPlayer);

        //结束地下铁战斗
        BattleSubwayRet EndBattleSubway(PokemonPlayer pokemonPlayer,int type);

        /// <summary>
        /// SweepBattleSubway returns EndBattleSubwayRet, a different type from the BattleSubwayRet
        /// returned by EndBattleSubway.
        /// </summary>
        EndBattleSubwayRet SweepBattleSubway(PokemonPlayer pokemonPlayer);

        //敲金蛋
        Item HitGoldenEggs(PokemonPlayer pokemonPlayer, int index);

        //结束金蛋召唤，获取精灵
        GetGoldenEggsRet GetGoldenEggs(PokemonPlayer pokemonPlayer, int index);
        #endregion

        #region 钻石老虎机

        Item DrawDiamond(PokemonPlayer pokemonPlayer);
        #endregion

        // 抽取首冲礼包
        GetFirstGrouponRet GetFirstGroupon(PokemonPlayer pokemonPlayer, int index);

        bool UpgradeEffortLv(PokemonPlayer pokemonPlayer, int id);

        List<RankPvPMemberInfo> GetOpenCompetitionRankPvPRankList(PokemonPlayer pokemonPlayer);

        //领取开服活动礼包
        GetMailItemRet GetOpenCompetition(PokemonPlayer pokemonPlayer, int id);

        /// <summary>
        /// OmnipotentSwapDebris takes fDebris and count, and SwapDebrisToPet takes a pet id. Both
        /// return BuyShopItemRet.
        /// </summary>
        BuyShopItemRet OmnipotentSwapDebris(PokemonPlayer pokemonPlayer, int fDebris, int count);

        BuyShopItemRet SwapDebrisToPet(PokemonPlayer pokemonPlayer, int pet);

        /// <summary>
        /// SetJJC3 takes only the player and returns nothing.
        /// </summary>
        void SetJJC3(PokemonPlayer pokemonPlayer);

        GetMailItemRet GetFirstFailedReward(PokemonPlayer pokemonPlayer);

        BuyShopItemRet GetCollentMidReward(PokemonPlayer pokemonPlayer, int id);

        GetMoonCakeRet GetCakeReward(PokemonPlayer pokemonPlayer, int index);


        // 领取豆豆的眷恋
        Task<GetRankListRet> GetRetRankList(PokemonPlayer pokemonPlayer, RankType rankType);
        /// <summary>
        /// FeetPmYuan takes an Item value and returns Yuanyuan, while GetTYuanReward selects by
        /// index.
        /// </summary>
        Yuanyuan FeetPmYuan(PokemonPlayer pokemonPlayer, Item item);
        GetMailItemRet GetTYuanReward(PokemonPlayer pokemonPlayer, int index);

        GetMailItemRet GetRankGrow(PokemonPlayer pokemonPlayer, int index);

        //玩蛋的小花样
        PmMart AddmatingPet(PokemonPlayer pokemonPlayer, int male);
        /// <summary>
        /// AddmatingPet, GetRawEgg and OffmatingPet return PmMart, while GetPmMat returns Combine.
        /// </summary>
        Combine GetPmMat(PokemonPlayer pokemonPlayer);

        PmMart GetRawEgg(PokemonPlayer pokemonPlayer, int male, int female);
        PmMart OffmatingPet(PokemonPlayer pokemonPlayer, int type);

        GetMailItemRet GetNewSumRecharge(PokemonPlayer pokemonPlayer, int index); //累计充值活动2.0

        GetMailItemRet GetEveryDayRecharge(PokemonPlayer pokemonPlayer, int id);//每日充值
        
        //天降珍宝
        int Conversions(PokemonPlayer pokemonPlayer, int id);

        //领取vip礼包
        GetMailItemRet GetVipGift(PokemonPlayer pokemonPlayer, int id);

        //成就
        GetSumRechargeRet GetAppointmentGift(PokemonPlayer pokemonPlayer, int index);
        GetMailItemRet GetTimingGift(PokemonPlayer pokemonPlayer, int id);
        GetSumRechargeRet GetPlayerLvReward(PokemonPlayer pokemonPlayer);
        GetMailItemRet GetLvAc2(PokemonPlayer pokemonPlayer, int id);

        /// <summary>
        /// The three LuckZhuanPan members all return LuckZhuanPanRet; only BuyLuckZhuanPan takes an
        /// index.
        /// </summary>
        LuckZhuanPanRet DrawLuckZhuanPan(PokemonPlayer pokemonPlayer);

        LuckZhuanPanRet UpgradeLuckZhuanPan(PokemonPlayer pokemonPlayer);

        LuckZhuanPanRet BuyLuckZhuanPan(PokemonPlayer pokemonPlayer, int index);


        YuandanReward GetYuandanRewardIntegral(PokemonPlayer pokemonPlayer, int id);

        GetYuandanRewardRet GetYuandanReward(PokemonPlayer pokemonPlayer, int index);

        GetSevendaysRewardRet GetSevendaysReward(PokemonPlayer pokemonPlayer, int index);

        GetSevendaysRewardRet GetSevendaysTypeReward(PokemonPlayer pokemonPlayer, int day, int index);

        #region 决战道馆
        /// <summary>
        /// In the gym group, the info, enter, reset, battle start, battle end and rank calls return
        /// tasks. Leaving, team edits and team selection return bool synchronously.
        /// </summary>
        Task<List<GymInfo>> GetGymInfos(PokemonPlayer pokemonPlayer);

        Task<GymInfo> EnterGYMRoom(PokemonPlayer pokemonPlayer, Int32 id);

        bool LeaveGYMRoom(PokemonPlayer pokemonPlayer);

        Task<GymInfo> ResetGYM(PokemonPlayer pokemonPlayer, Int32 id);

        Task<GymInfo> StartGYMBattle(PokemonPlayer pokemonPlayer);

        /// <summary>
        /// EndGYMBattle carries an attack value and a list of hps alongside the win flag.
        /// </summary>
        Task<BattleEndRet> EndGYMBattle(PokemonPlayer pokemonPlayer, bool win, int attack, List<int> hps);

        bool SetGymTeam(PokemonPlayer pokemonPlayer, int id, int pet);

        bool SwapGYMTeamMember(PokemonPlayer pokemonPlayer, int id, int on, int off);

        bool SelectGYMTeam(PokemonPlayer pokemonPlayer, int id);

        Task<GetRankListRet> GetGYMRankList(PokemonPlayer pokemonPlayer, int id);

        #endregion
        #region 转盘
        List<TurntableItem> GetGYMTurntableItems(PokemonPlayer pokemonPlayer);

        DrawTurntableRet DrawGYMTurntable(PokemonPlayer pokemonPlayer);

        BuyGYMBattleRet BuyGYMBattle(PokemonPlayer pokemonPlayer);

        #endregion

        /// <summary>
        /// DiceName, CheckSameName and Rename are asynchronous. CheckSameName returns a string,
        /// while Rename returns bool.
        /// </summary>
        Task<String> DiceName(PokemonPlayer pokemonPlayer, bool male);

        Task<string> CheckSameName(PokemonPlayer pokemonPlayer, string nickName, bool male);

        Task<bool> Rename(PokemonPlayer pokemonPlayer, string nickName);
        
        /// <summary>
        /// Stubs read these arguments in parameter order. For example, RebornPokemons reads pmID
        /// and then type, and LearnTalent reads id and then index.
        /// </summary>
        GetMailItemRet RebornPokemons(PokemonPlayer pokemonPlayer, int pmID, int type);

        LearnTalentRet LearnTalent(PokemonPlayer pokemonPlayer, int id, int index);

        BuyShopItemRet ResetTalent(PokemonPlayer pokemonPlayer, int id);

        BuyShopItemRet ChangeUniversalBell(PokemonPlayer pokemonPlayer, int target, int count);

        #region 装备系统

        /// <summary>
        /// LockNewEquip returns bool, while EquipNewEquip and UnequipNewEquip return an int that
        /// their stubs write directly into the reply. EquipNewEquip picks by equipment id and
        /// UnequipNewEquip by slot.
        /// </summary>
        bool LockNewEquip(PokemonPlayer pokemonPlayer, Int32 id);

        int EquipNewEquip(PokemonPlayer pokemonPlayer, Int32 pet, Int32 id);

        int UnequipNewEquip(PokemonPlayer pokemonPlayer, Int32 pet, Int32 slot);

        /// <summary>
        /// The use list arrives after pet and id in the request and is read as a List&lt;int&gt;.
        /// </summary>
        UpgradeNewEquipRet UpgradeNewEquip(PokemonPlayer pokemonPlayer, Int32 pet, Int32 id, List<Int32> use);

        #endregion

        #region 藏宝图
        List<AllWorldTreasure> GetTreasureInfo(PokemonPlayer pokemonPlayer);

        /// <summary>
        /// The PlayerKey argument is decoded by its stub with Game_ProtocolSerializeExtension.Read
        /// rather than the reader's own Read.
        /// </summary>
        List<AllWorldTreasure> GetTreasureRevenge(PokemonPlayer pokemonPlayer, Game.PlayerKey pid);

        bool SetTreasureTeam(PokemonPlayer pokemonPlayer, int id, int on, int off);

        /// <summary>
        /// Its stub reads win first and then revenge, both as bools.
        /// </summary>
        TreasureEndRet AttackTreasureEnd(PokemonPlayer pokemonPlayer, bool win, bool revenge);

        Item GetTreasureReward(PokemonPlayer pokemonPlayer, Int32 repotId);

        #endregion

        #region 探宝
        List<AllHuntData> OpenHunt(PokemonPlayer pokemonPlayer);
        #endregion

        #region  vip礼包更新
        GetMailItemRet GetDailyVipGift(PokemonPlayer pokemonPlayer, int id);
        #endregion

        PvpInfo SetPetPvpPm(PokemonPlayer pokemonPlayer, int id);

        #region 王座
        /// <summary>
        /// GetThroneInfo and EndThroneBattle are awaited by async stubs; BuyThrnoeCount is
        /// synchronous.
        /// </summary>
        Task<ThroneDataRet> GetThroneInfo(PokemonPlayer pokemonPlayer);
        Task<ThroneRet> EndThroneBattle(PokemonPlayer pokemonPlayer, bool win, int id, int rank);

        //购买王者战战斗次数
        bool BuyThrnoeCount(PokemonPlayer pokemonPlayer);

        /// <summary>
        /// SetThroneTeam returns an int array and is not among the members repeated in the smaller
        /// declaration.
        /// </summary>
        int[] SetThroneTeam(PokemonPlayer pokemonPlayer, int id, int pmId, int args);
        #endregion

        #region 精灵地图
        /// <summary>
        /// All three map members return MapRecordRet. RecordMapData takes nowId and deviousId.
        /// </summary>
        MapRecordRet GetMapInfo(PokemonPlayer pokemonPlayer);
        MapRecordRet RecordMapData(PokemonPlayer pokemonPlayer, Int32 nowId, Int32 deviousId);
        MapRecordRet MapSpeed(PokemonPlayer pokemonPlayer);
        #endregion
        List<OnHookPmStatus> OnCatchDiscardPm(PokemonPlayer pokemonPlayer, int id);

        /// <summary>
        /// OnCatchSuccess is the only member with a float parameter, life.
        /// </summary>
        PmRefreshRet OnCatchSuccess(PokemonPlayer pokemonPlayer, int pmId, float life, int itemId);

        GetMailItemRet GetGashapon(PokemonPlayer pokemonPlayer, int id);

        #region 精灵电话亭

        List<ELFBagRet> OpenElfCenter(PokemonPlayer pokemonPlayer);
        ELFBagRet GetElfCenterReward(PokemonPlayer pokemonPlayer, int id);

        #endregion

        /// <summary>
        /// GetTreasureBattleStart is asynchronous and takes a team id, a treasure id and a target
        /// PlayerKey.
        /// </summary>
        Task<BattleStartRet> GetTreasureBattleStart(PokemonPlayer pokemonPlayer, int mineTeamid, int treasureId, Game.PlayerKey player);

        TreasurePlayer GetTreasurePlayerInfo(PokemonPlayer pokemonPlayer);
        void ExitTreasure(PokemonPlayer pokemonPlayer);

        #region 创建快捷方式

        bool GetCreateShortcut(PokemonPlayer pokemonPlayer, int type);

        #endregion
        PmInfoData GetCatchPoKemon(PokemonPlayer pokemonPlayer, int PmId);
        
        // 领取天赋 
        LearnTalentRet UnlockTalent(PokemonPlayer pokemonPlayer, int id);
        /// <summary>
        /// UnlockLastTalent differs from UnlockTalent by an extra pmids list. Both return
        /// LearnTalentRet, like LearnTalent.
        /// </summary>
        LearnTalentRet UnlockLastTalent(PokemonPlayer pokemonPlayer, int id,List<int> pmids);

        List<ThronePmsTeam> GetThroneRank(PokemonPlayer pokemonPlayer);

        PmRefreshRet GetAllCatchPm(PokemonPlayer pokemonPlayer);
        /// <summary>
        /// EndChallenge and StartChallenge both key on pmid. The end call returns BattleEndRet and
        /// the start call returns MythicalInfo.
        /// </summary>
        BattleEndRet EndChallenge(PokemonPlayer pokemonPlayer, bool win, int pmid);
        #region 领取新手阶段性奖励
        GetMailItemRet GetNoviceReward(PokemonPlayer pokemonPlayer, int num);
        #endregion
        MythicalInfo StartChallenge(PokemonPlayer pokemonPlayer, int pmid);

        #region 解锁藏宝图队伍
        bool UnLockTreasureTeam(PokemonPlayer pokemonPlayer, int teamId);
        #endregion
        
        /// <summary>
        /// GetLevelInfo is asynchronous and returns a LevelDataRet task.
        /// </summary>
        Task<LevelDataRet> GetLevelInfo(PokemonPlayer pokemonPlayer);

        /// <summary>
        /// RefreshFragmentsShop and GetFragmentsShopInfo both return FragmentsShopInfo.
        /// BuyPmFragment takes an id and an itemId.
        /// </summary>
        FragmentsShopInfo RefreshFragmentsShop(PokemonPlayer pokemonPlayer);

        BuyShopItemRet BuyPmFragment(PokemonPlayer pokemonPlayer,int id,int itemId);

        /// <summary>
        /// GetMosdkGift takes a string parameter named packageNmae and an int type.
        /// </summary>
        bool GetMosdkGift(PokemonPlayer pokemonPlayer, String packageNmae, int type);
        #region 精灵碎片商店
        FragmentsShopInfo GetFragmentsShopInfo(PokemonPlayer pokemonPlayer);
        #endregion

        #region 魔攻道馆
        List<PlayerGiftBag> GetWbVipItem(PokemonPlayer pokemonPlayer, int id);
        Item ClearTreasureTime(PokemonPlayer pokemonPlayer, int teamId);
        #endregion

        /// <summary>
        /// GetBeastTaskInfo returns BeastTaskRet, while BuyBeastShop and GetBeastQuestReward return
        /// GetMailItemRet.
        /// </summary>
        BeastTaskRet GetBeastTaskInfo(PokemonPlayer pokemonPlayer);
        GetMailItemRet BuyBeastShop(PokemonPlayer pokemonPlayer, int id);
        GetMailItemRet GetBeastQuestReward(PokemonPlayer pokemonPlayer, int id);


        /// <summary>
        /// 极速通关
        /// </summary>
        /// <param name="pokemonPlayer"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        BattleEndRet AutoPassLevel(PokemonPlayer pokemonPlayer, int level);
        GetMailItemRet GetMissionQuestReward(PokemonPlayer pokemonPlayer, int id);


        /// <summary>
        /// 超级扭蛋
        /// </summary>
        /// <param name="pokemonPlayer"></param>
        /// <param name="index">1,单抽  2，十抽</param>
        /// <returns></returns>
        GashaponRet SuperGashapon(PokemonPlayer pokemonPlayer, int index);

        #region 精灵任务
        /// <summary>
        /// GetElfTaskReward takes the task id plus a list of pmids.
        /// </summary>
        List<ElfTaskRet> GetElfTask(PokemonPlayer pokemonPlayer);
        GetMailItemRet GetElfTaskReward(PokemonPlayer pokemonPlayer, int taskId, List<Int32> pmids);
        #endregion

        #region 跨服精灵赛
        /// <summary>
        /// The cross-server contest members are synchronous. BuyBttleElfContestCount returns an
        /// int, and StartCrossServerElfContestBattle takes the target PlayerKey.
        /// </summary>
        CrossServerElfContestRet ApplyCrossServerElfContest(PokemonPlayer pokemonPlayer);
        BattleStartRet StartCrossServerElfContestBattle(PokemonPlayer pokemonPlayer, PlayerKey pk);
        List<PlayerDetail> MatchElfContestPlayers(PokemonPlayer pokemonPlayer);
        CrossServerElfContestRet EndBttleElfContest(PokemonPlayer pokemonPlayer, bool win);
        int BuyBttleElfContestCount(PokemonPlayer pokemonPlayer);
        #endregion
        #region 催生巨蛋

        /// <summary>
        /// InitDonate takes an Item and returns bool synchronously. DonateOther also names a
        /// recipient PlayerKey and is asynchronous.
        /// </summary>
        bool InitDonate(PokemonPlayer pokemonPlayer, Item donateItem);
        Task<GetMailItemRet> DonateOther(PokemonPlayer pokemonPlayer, PlayerKey playerKey, Item donateItem);


        #endregion


        /// <summary>
        /// ReplenishSign takes only the player and returns GetMailItemRet.
        /// </summary>
        GetMailItemRet ReplenishSign(PokemonPlayer pokemonPlayer);
    }

}
