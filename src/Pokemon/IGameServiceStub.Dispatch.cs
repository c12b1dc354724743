/*
 * Builds the numeric method table for a game-service stub. The constructor runs a serialization
 * setup call, keeps the supplied IGameServiceImpl in _handler, then makes 330 AddMethodDispatcher
 * calls on the StubBase base class, each pairing an integer id with a MethodInvoke delegate. Each
 * delegate wraps a method of this partial class whose name ends in the same number as its id, so
 * id 21 is paired with UpgradePm_21. The ids are distinct and listed in ascending order from 1 to
 * 797, in separate runs with gaps between them, such as 62 followed by 68. All registration
 * happens inside the constructor, so the whole table is in place by the time construction returns.
 */
using EasyGame;
using System.Net.Sockets;

namespace Pokemon
{
    public partial class IGameServiceStub : EasyGame.StubBase
	{
		/// <summary>
		/// Takes the IGameServiceImpl that ends up in _handler and passes the constant 1 unchanged
		/// to StubBase. Under C# rules the base constructor finishes before any statement of this
		/// body runs, so base-class state already exists when AddMethodDispatcher is first called
		/// below.
		/// </summary>
		public IGameServiceStub(IGameServiceImpl serviceHandler)
			: base( 1 )
		{
			// Runs as the first statement of the body, before the handler is stored or any id is
			// registered. Whatever setup Pokemon_ProtocolSerializeExtension.init performs has
			// therefore already happened when the first dispatcher is added. It runs on every
			// construction of a stub, not only the first.
			Pokemon_ProtocolSerializeExtension.init();
			// The argument is stored as passed in. The field belongs to the whole partial class,
			// and it is set before any dispatcher is registered, so it already holds the handler
			// when the constructor returns.
			_handler = serviceHandler;
			// Every line from here on follows one shape: an id, then the method whose name carries
			// that id as its suffix, wrapped by a method-group conversion into a MethodInvoke
			// delegate. Ids 1 through 62 form one unbroken run of 62 entries, so id 1 goes to
			// Login_1 and id 62 to BuySpecialCopyCount_62. Changing a number here changes which
			// method that id reaches, but the method name's suffix stays the same, so the two
			// would no longer agree.
			AddMethodDispatcher(1, new MethodInvoke(Login_1));
			AddMethodDispatcher(2, new MethodInvoke(CreateRole_2));
			AddMethodDispatcher(3, new MethodInvoke(OnhookCatchPm_3));
			AddMethodDispatcher(4, new MethodInvoke(OnhookGetItem_4));
			AddMethodDispatcher(5, new MethodInvoke(GetOnhook_5));
			AddMethodDispatcher(6, new MethodInvoke(SetFollow_6));
			AddMethodDispatcher(7, new MethodInvoke(SetOnhookMap_7));
			AddMethodDispatcher(8, new MethodInvoke(SetIcon_8));
			AddMethodDispatcher(9, new MethodInvoke(UpgradeFormation_9));
			AddMethodDispatcher(10, new MethodInvoke(SetFormationConfig_10));
			AddMethodDispatcher(11, new MethodInvoke(MasterSkill_11));
			AddMethodDispatcher(12, new MethodInvoke(UseSkillBook_12));
			AddMethodDispatcher(13, new MethodInvoke(OffBattleTeam_13));
			AddMethodDispatcher(14, new MethodInvoke(AddBattleTeam_14));
			AddMethodDispatcher(15, new MethodInvoke(ReplaceBattleTeam_15));
			AddMethodDispatcher(16, new MethodInvoke(SwapPmSlot_16));
			AddMethodDispatcher(17, new MethodInvoke(GetMails_17));
			AddMethodDispatcher(18, new MethodInvoke(GetMailItem_18));
			AddMethodDispatcher(19, new MethodInvoke(GetMailItems_19));
			AddMethodDispatcher(20, new MethodInvoke(SendMessage_20));
			AddMethodDispatcher(21, new MethodInvoke(UpgradePm_21));
			AddMethodDispatcher(22, new MethodInvoke(UpgradePmLoveLv_22));
			AddMethodDispatcher(23, new MethodInvoke(PromoteEffort_23));
			AddMethodDispatcher(24, new MethodInvoke(FreshIv_24));
			AddMethodDispatcher(25, new MethodInvoke(SaveFreshIv_25));
			AddMethodDispatcher(26, new MethodInvoke(Evolve_26));
			AddMethodDispatcher(27, new MethodInvoke(SortPokemonsBy_27));
			AddMethodDispatcher(28, new MethodInvoke(UseItem_28));
			AddMethodDispatcher(29, new MethodInvoke(EquipBring_29));
			AddMethodDispatcher(30, new MethodInvoke(UnequipBring_30));
			AddMethodDispatcher(31, new MethodInvoke(UpgradeBring_31));
			AddMethodDispatcher(32, new MethodInvoke(UpgradeBadge_32));
			AddMethodDispatcher(33, new MethodInvoke(BuyRole_33));
			AddMethodDispatcher(34, new MethodInvoke(SetRole_34));
			AddMethodDispatcher(35, new MethodInvoke(BuyVipItem_35));
			AddMethodDispatcher(36, new MethodInvoke(SetTitle_36));
			AddMethodDispatcher(37, new MethodInvoke(RefreshCharacter_37));
			AddMethodDispatcher(38, new MethodInvoke(UpgradePmStar_38));
			AddMethodDispatcher(39, new MethodInvoke(SuperEvolve_39));
			AddMethodDispatcher(40, new MethodInvoke(UpgradeBrings_40));
			AddMethodDispatcher(41, new MethodInvoke(UpgradePlayerEquip_41));
			AddMethodDispatcher(42, new MethodInvoke(EnchantingPlayerEquip_42));
			AddMethodDispatcher(43, new MethodInvoke(EquipWing_43));
			AddMethodDispatcher(44, new MethodInvoke(UpgradeWing_44));
			AddMethodDispatcher(45, new MethodInvoke(EquipOrna_45));
			AddMethodDispatcher(46, new MethodInvoke(UpgradeOrna_46));
			AddMethodDispatcher(47, new MethodInvoke(OpenFollowSlot_47));
			AddMethodDispatcher(48, new MethodInvoke(RefinePlayerEquip_48));
			AddMethodDispatcher(49, new MethodInvoke(REvolve_49));
			AddMethodDispatcher(50, new MethodInvoke(Gashapon_50));
			AddMethodDispatcher(51, new MethodInvoke(EndBattle_51));
			AddMethodDispatcher(52, new MethodInvoke(EndTowerBattle_52));
			AddMethodDispatcher(53, new MethodInvoke(BackTower_53));
			AddMethodDispatcher(54, new MethodInvoke(StartOnhookLegendary_54));
			AddMethodDispatcher(55, new MethodInvoke(EndOnhookLegendary_55));
			AddMethodDispatcher(56, new MethodInvoke(UpdatePreBattle_56));
			AddMethodDispatcher(57, new MethodInvoke(EndQuickBattle_57));
			AddMethodDispatcher(58, new MethodInvoke(StartEngageWith_58));
			AddMethodDispatcher(59, new MethodInvoke(EndEngageWith_59));
			AddMethodDispatcher(60, new MethodInvoke(StartBattle_60));
			AddMethodDispatcher(61, new MethodInvoke(EndSpecialBattle_61));
			// Last entry of the first run; 62 is the highest id before the table jumps to 68.
			AddMethodDispatcher(62, new MethodInvoke(BuySpecialCopyCount_62));
			// The run restarts at 68, so no entry in this table uses ids 63 to 67. The six entries
			// 68 through 73 follow without gaps, ending at BuyPvPBattleCount_73.
			AddMethodDispatcher(68, new MethodInvoke(BuyTowerBattleCount_68));
			AddMethodDispatcher(69, new MethodInvoke(SweepTower_69));
			AddMethodDispatcher(70, new MethodInvoke(RefreshPvPMatchList_70));
			AddMethodDispatcher(71, new MethodInvoke(EndPvPBattle_71));
			AddMethodDispatcher(72, new MethodInvoke(GetPvPInfo_72));
			AddMethodDispatcher(73, new MethodInvoke(BuyPvPBattleCount_73));
			// After 73 the next id is 80, so 74 to 79 have no entry. Ids 80 through 93 form a run
			// of fourteen, from RefreshShop_80 to SweepFam_93.
			AddMethodDispatcher(80, new MethodInvoke(RefreshShop_80));
			AddMethodDispatcher(81, new MethodInvoke(BuyShopItem_81));
			AddMethodDispatcher(82, new MethodInvoke(CallbackPokemons_82));
			AddMethodDispatcher(83, new MethodInvoke(ExchangePokemon_83));
			AddMethodDispatcher(84, new MethodInvoke(StartHunt_84));
			AddMethodDispatcher(85, new MethodInvoke(Hunt_85));
			AddMethodDispatcher(86, new MethodInvoke(BuyItem_86));
			AddMethodDispatcher(87, new MethodInvoke(BuyTowerShopItem_87));
			AddMethodDispatcher(88, new MethodInvoke(EnterFam_88));
			AddMethodDispatcher(89, new MethodInvoke(FamDice_89));
			AddMethodDispatcher(90, new MethodInvoke(FamEventLoot_90));
			AddMethodDispatcher(91, new MethodInvoke(BuyActivityBattleCount_91));
			AddMethodDispatcher(92, new MethodInvoke(EndActivityBattle_92));
			AddMethodDispatcher(93, new MethodInvoke(SweepFam_93));
			// Ids 94 to 96 are skipped. This run covers the twenty ids 97 through 116 without a
			// break, ending with GetHuoZhuanPan_116 just before the next gap.
			AddMethodDispatcher(97, new MethodInvoke(GMHelped_97));
			AddMethodDispatcher(98, new MethodInvoke(GetCommendFriends_98));
			AddMethodDispatcher(99, new MethodInvoke(RefreshCommendFriends_99));
			AddMethodDispatcher(100, new MethodInvoke(LoadFriendNotices_100));
			AddMethodDispatcher(101, new MethodInvoke(ApplyAddFriend_101));
			AddMethodDispatcher(102, new MethodInvoke(IgnoreFriendNotice_102));
			AddMethodDispatcher(103, new MethodInvoke(ApointAddFriend_103));
			AddMethodDispatcher(104, new MethodInvoke(LoadFriends_104));
			AddMethodDispatcher(105, new MethodInvoke(RemoveFriend_105));
			AddMethodDispatcher(106, new MethodInvoke(SetAssist_106));
			AddMethodDispatcher(107, new MethodInvoke(SetAssistFriend_107));
			AddMethodDispatcher(108, new MethodInvoke(LoadIAssist_108));
			AddMethodDispatcher(109, new MethodInvoke(FriendAssist_109));
			AddMethodDispatcher(110, new MethodInvoke(QueryPlayerDetail_110));
			AddMethodDispatcher(111, new MethodInvoke(GetRankList_111));
			AddMethodDispatcher(112, new MethodInvoke(GetMapPlayers_112));
			AddMethodDispatcher(113, new MethodInvoke(LoadActivities_113));
			AddMethodDispatcher(114, new MethodInvoke(GetActivityInfo_114));
			AddMethodDispatcher(115, new MethodInvoke(GetActivityReward_115));
			AddMethodDispatcher(116, new MethodInvoke(GetHuoZhuanPan_116));
			// Seven consecutive entries follow, 120 through 126, after the table leaves out 117 to
			// 119.
			AddMethodDispatcher(120, new MethodInvoke(GetQuests_120));
			AddMethodDispatcher(121, new MethodInvoke(GetQuestReward_121));
			AddMethodDispatcher(122, new MethodInvoke(GetActiveReward_122));
			AddMethodDispatcher(123, new MethodInvoke(GetSignReward_123));
			AddMethodDispatcher(124, new MethodInvoke(BuyGrowthPlan_124));
			AddMethodDispatcher(125, new MethodInvoke(GetFunctionOpenReward_125));
			AddMethodDispatcher(126, new MethodInvoke(GetSignInfo_126));
			// Ids 127 to 129 are left out. This run of thirty, 130 through 159, is the longest in
			// the table after the opening 1–62 run, 520–564 and 746–780. The next id after it is
			// 200.
			AddMethodDispatcher(130, new MethodInvoke(CreateGuild_130));
			AddMethodDispatcher(131, new MethodInvoke(Dissolve_131));
			AddMethodDispatcher(132, new MethodInvoke(ApplyJoinGuild_132));
			AddMethodDispatcher(133, new MethodInvoke(ApproveJoinGuild_133));
			AddMethodDispatcher(134, new MethodInvoke(QuitGuild_134));
			AddMethodDispatcher(135, new MethodInvoke(GetGuildBaseInfo_135));
			AddMethodDispatcher(136, new MethodInvoke(GetGuildApplicationList_136));
			AddMethodDispatcher(137, new MethodInvoke(GetGuildMessageList_137));
			AddMethodDispatcher(138, new MethodInvoke(GetGuildJournal_138));
			AddMethodDispatcher(139, new MethodInvoke(Donate_139));
			AddMethodDispatcher(140, new MethodInvoke(GetGuildMemberList_140));
			AddMethodDispatcher(141, new MethodInvoke(LeaveMessage_141));
			AddMethodDispatcher(142, new MethodInvoke(SetNotice_142));
			AddMethodDispatcher(143, new MethodInvoke(SetDeclaration_143));
			AddMethodDispatcher(144, new MethodInvoke(GetGuildList_144));
			AddMethodDispatcher(145, new MethodInvoke(QueryGuildInfo_145));
			AddMethodDispatcher(146, new MethodInvoke(Appoint_146));
			AddMethodDispatcher(147, new MethodInvoke(OpenGuildBoss_147));
			AddMethodDispatcher(148, new MethodInvoke(EnterGuildBoss_148));
			AddMethodDispatcher(149, new MethodInvoke(EndGuildBoss_149));
			AddMethodDispatcher(150, new MethodInvoke(GetGuildBossRank_150));
			AddMethodDispatcher(151, new MethodInvoke(GetGuildBossList_151));
			AddMethodDispatcher(152, new MethodInvoke(SendGuildBossReward_152));
			AddMethodDispatcher(153, new MethodInvoke(LeavePokemon_153));
			AddMethodDispatcher(154, new MethodInvoke(TakeBackPokemon_154));
			AddMethodDispatcher(155, new MethodInvoke(BuyGuildBossCount_155));
			AddMethodDispatcher(156, new MethodInvoke(DonatePersonalScience_156));
			AddMethodDispatcher(157, new MethodInvoke(DonateGuildScience_157));
			AddMethodDispatcher(158, new MethodInvoke(CheckGuildName_158));
			AddMethodDispatcher(159, new MethodInvoke(ChangeGuildIcon_159));
			// The table jumps by 41, from 159 to 200. Nineteen consecutive entries follow, 200
			// through 218.
			AddMethodDispatcher(200, new MethodInvoke(GetCDKey_200));
			AddMethodDispatcher(201, new MethodInvoke(GetFocusGift_201));
			AddMethodDispatcher(202, new MethodInvoke(Share_202));
			AddMethodDispatcher(203, new MethodInvoke(GetShareGift_203));
			AddMethodDispatcher(204, new MethodInvoke(GetSumRechargeGift_204));
			AddMethodDispatcher(205, new MethodInvoke(GetDiamondSpendGif_205));
			AddMethodDispatcher(206, new MethodInvoke(GetFlashElfGif_206));
			AddMethodDispatcher(207, new MethodInvoke(BuyPremiumPacks_207));
			AddMethodDispatcher(208, new MethodInvoke(GetRechargeElfin_208));
			AddMethodDispatcher(209, new MethodInvoke(GetChristmasEve_209));
			AddMethodDispatcher(210, new MethodInvoke(SignEnemy_210));
			AddMethodDispatcher(211, new MethodInvoke(DeleteEnemy_211));
			AddMethodDispatcher(212, new MethodInvoke(Plunder_212));
			AddMethodDispatcher(213, new MethodInvoke(GetRivalList_213));
			AddMethodDispatcher(214, new MethodInvoke(SetNewGuideNumber_214));
			AddMethodDispatcher(215, new MethodInvoke(GetDailyDiamondSpendGift_215));
			AddMethodDispatcher(216, new MethodInvoke(GetDailyRechargedGift_216));
			AddMethodDispatcher(217, new MethodInvoke(GetAttackedList_217));
			AddMethodDispatcher(218, new MethodInvoke(GetOneYuanRecharge_218));
			// Ids 219 to 249 have no entry. Eleven consecutive ids, 250 through 260, are
			// registered here.
			AddMethodDispatcher(250, new MethodInvoke(GetMiningInfo_250));
			AddMethodDispatcher(251, new MethodInvoke(ChangeMiningFloor_251));
			AddMethodDispatcher(252, new MethodInvoke(DigMining_252));
			AddMethodDispatcher(253, new MethodInvoke(PickMining_253));
			AddMethodDispatcher(254, new MethodInvoke(PickAllMining_254));
			AddMethodDispatcher(255, new MethodInvoke(OccupyMining_255));
			AddMethodDispatcher(256, new MethodInvoke(PickOccupyMining_256));
			AddMethodDispatcher(257, new MethodInvoke(KillMiningBoss_257));
			AddMethodDispatcher(258, new MethodInvoke(StartAutoDig_258));
			AddMethodDispatcher(259, new MethodInvoke(BuyTansuoli_259));
			AddMethodDispatcher(260, new MethodInvoke(BuyBomb_260));
			// Thirteen consecutive entries, 270 through 282, follow a gap that leaves out 261 to
			// 269.
			AddMethodDispatcher(270, new MethodInvoke(RefreshMysteryShop_270));
			AddMethodDispatcher(271, new MethodInvoke(BuyMysteryShopItem_271));
			AddMethodDispatcher(272, new MethodInvoke(GetDailyRechargeGiftReward_272));
			AddMethodDispatcher(273, new MethodInvoke(GetPlayerLvReachGift_273));
			AddMethodDispatcher(274, new MethodInvoke(GetMammonRabbitGift_274));
			AddMethodDispatcher(275, new MethodInvoke(SwapDebris_275));
			AddMethodDispatcher(276, new MethodInvoke(RecoverPlayerItem_276));
			AddMethodDispatcher(277, new MethodInvoke(UpgradePetTypeAttributeLv_277));
			AddMethodDispatcher(278, new MethodInvoke(SetHelp_278));
			AddMethodDispatcher(279, new MethodInvoke(GetCollentReward_279));
			AddMethodDispatcher(280, new MethodInvoke(GetOnlineReward_280));
			AddMethodDispatcher(281, new MethodInvoke(SetSkillSetting_281));
			AddMethodDispatcher(282, new MethodInvoke(GetFesLoginReward_282));
			// A short run of three, 300 through 302, comes after ids 283 to 299 are left out.
			AddMethodDispatcher(300, new MethodInvoke(CheckBattlePms_300));
			AddMethodDispatcher(301, new MethodInvoke(GetTDungeonsMonsters_301));
			AddMethodDispatcher(302, new MethodInvoke(GetTDungeon_302));
			// The ids jump by 99, from 302 to 401. This run of seven covers 401 through 407.
			AddMethodDispatcher(401, new MethodInvoke(GetRankPvPInfo_401));
			AddMethodDispatcher(402, new MethodInvoke(SignUpRankPvP_402));
			AddMethodDispatcher(403, new MethodInvoke(Classification_403));
			AddMethodDispatcher(404, new MethodInvoke(StartRankPvP_404));
			AddMethodDispatcher(405, new MethodInvoke(EndRankPvPWith_405));
			AddMethodDispatcher(406, new MethodInvoke(GetJinJiMembers_406));
			AddMethodDispatcher(407, new MethodInvoke(GetSignUpMembers_407));
			// After 407 the next id is 500. Fourteen consecutive entries, 500 through 513, follow.
			AddMethodDispatcher(500, new MethodInvoke(GetMyHomeInfo_500));
			AddMethodDispatcher(501, new MethodInvoke(UpgradeHome_501));
			AddMethodDispatcher(502, new MethodInvoke(MakeFurniture_502));
			AddMethodDispatcher(503, new MethodInvoke(UpgradeFurniture_503));
			AddMethodDispatcher(504, new MethodInvoke(FGashapon_504));
			AddMethodDispatcher(505, new MethodInvoke(FSearch_505));
			AddMethodDispatcher(506, new MethodInvoke(SavePlaced_506));
			AddMethodDispatcher(507, new MethodInvoke(MakeArtifact_507));
			AddMethodDispatcher(508, new MethodInvoke(UpgradeArtifactLv_508));
			AddMethodDispatcher(509, new MethodInvoke(UpgradeArtifactStar_509));
			AddMethodDispatcher(510, new MethodInvoke(RecycleFurniture_510));
			AddMethodDispatcher(511, new MethodInvoke(EquipArtifact_511));
			AddMethodDispatcher(512, new MethodInvoke(ResetArtifact_512));
			AddMethodDispatcher(513, new MethodInvoke(RecycleArtifact_513));
			// Ids 514 to 519 are skipped. This run of 45 entries, 520 through 564, is the second
			// longest in the table, behind only the opening run of 62.
			AddMethodDispatcher(520, new MethodInvoke(UpdateFollowLove_520));
			AddMethodDispatcher(521, new MethodInvoke(Unlockgrid_521));
			AddMethodDispatcher(522, new MethodInvoke(StartIncubation_522));
			AddMethodDispatcher(523, new MethodInvoke(Getpm_523));
			AddMethodDispatcher(524, new MethodInvoke(GetTDecenniumGift_524));
			AddMethodDispatcher(525, new MethodInvoke(UpgradeSubway_525));
			AddMethodDispatcher(526, new MethodInvoke(BuyBattleSubway_526));
			AddMethodDispatcher(527, new MethodInvoke(EndBattleSubway_527));
			AddMethodDispatcher(528, new MethodInvoke(SweepBattleSubway_528));
			AddMethodDispatcher(529, new MethodInvoke(HitGoldenEggs_529));
			AddMethodDispatcher(530, new MethodInvoke(GetGoldenEggs_530));
			AddMethodDispatcher(531, new MethodInvoke(DrawDiamond_531));
			AddMethodDispatcher(532, new MethodInvoke(GetFirstGroupon_532));
			AddMethodDispatcher(533, new MethodInvoke(UpgradeEffortLv_533));
			AddMethodDispatcher(534, new MethodInvoke(GetOpenCompetitionRankPvPRankList_534));
			AddMethodDispatcher(535, new MethodInvoke(GetOpenCompetition_535));
			AddMethodDispatcher(536, new MethodInvoke(OmnipotentSwapDebris_536));
			AddMethodDispatcher(537, new MethodInvoke(SwapDebrisToPet_537));
			AddMethodDispatcher(538, new MethodInvoke(SetJJC3_538));
			AddMethodDispatcher(539, new MethodInvoke(GetFirstFailedReward_539));
			AddMethodDispatcher(540, new MethodInvoke(GetCollentMidReward_540));
			AddMethodDispatcher(541, new MethodInvoke(GetCakeReward_541));
			AddMethodDispatcher(542, new MethodInvoke(GetRetRankList_542));
			AddMethodDispatcher(543, new MethodInvoke(FeetPmYuan_543));
			AddMethodDispatcher(544, new MethodInvoke(GetTYuanReward_544));
			AddMethodDispatcher(545, new MethodInvoke(GetRankGrow_545));
			AddMethodDispatcher(546, new MethodInvoke(AddmatingPet_546));
			AddMethodDispatcher(547, new MethodInvoke(GetPmMat_547));
			AddMethodDispatcher(548, new MethodInvoke(GetRawEgg_548));
			AddMethodDispatcher(549, new MethodInvoke(OffmatingPet_549));
			AddMethodDispatcher(550, new MethodInvoke(GetNewSumRecharge_550));
			AddMethodDispatcher(551, new MethodInvoke(GetEveryDayRecharge_551));
			AddMethodDispatcher(552, new MethodInvoke(Conversions_552));
			AddMethodDispatcher(553, new MethodInvoke(GetVipGift_553));
			AddMethodDispatcher(554, new MethodInvoke(GetAppointmentGift_554));
			AddMethodDispatcher(555, new MethodInvoke(GetTimingGift_555));
			AddMethodDispatcher(556, new MethodInvoke(GetPlayerLvReward_556));
			AddMethodDispatcher(557, new MethodInvoke(GetLvAc2_557));
			AddMethodDispatcher(558, new MethodInvoke(DrawLuckZhuanPan_558));
			AddMethodDispatcher(559, new MethodInvoke(UpgradeLuckZhuanPan_559));
			AddMethodDispatcher(560, new MethodInvoke(BuyLuckZhuanPan_560));
			AddMethodDispatcher(561, new MethodInvoke(GetYuandanRewardIntegral_561));
			AddMethodDispatcher(562, new MethodInvoke(GetYuandanReward_562));
			AddMethodDispatcher(563, new MethodInvoke(GetSevendaysReward_563));
			AddMethodDispatcher(564, new MethodInvoke(GetSevendaysTypeReward_564));
			// Thirteen consecutive ids, 600 through 612, follow a gap that leaves out 565 to 599.
			AddMethodDispatcher(600, new MethodInvoke(GetGymInfos_600));
			AddMethodDispatcher(601, new MethodInvoke(EnterGYMRoom_601));
			AddMethodDispatcher(602, new MethodInvoke(LeaveGYMRoom_602));
			AddMethodDispatcher(603, new MethodInvoke(ResetGYM_603));
			AddMethodDispatcher(604, new MethodInvoke(StartGYMBattle_604));
			AddMethodDispatcher(605, new MethodInvoke(EndGYMBattle_605));
			AddMethodDispatcher(606, new MethodInvoke(SetGymTeam_606));
			AddMethodDispatcher(607, new MethodInvoke(SwapGYMTeamMember_607));
			AddMethodDispatcher(608, new MethodInvoke(SelectGYMTeam_608));
			AddMethodDispatcher(609, new MethodInvoke(GetGYMRankList_609));
			AddMethodDispatcher(610, new MethodInvoke(GetGYMTurntableItems_610));
			AddMethodDispatcher(611, new MethodInvoke(DrawGYMTurntable_611));
			AddMethodDispatcher(612, new MethodInvoke(BuyGYMBattle_612));
			// After 612 the next id is 700. The six entries 700 through 705 run without gaps.
			AddMethodDispatcher(700, new MethodInvoke(DiceName_700));
			AddMethodDispatcher(701, new MethodInvoke(CheckSameName_701));
			AddMethodDispatcher(702, new MethodInvoke(Rename_702));
			AddMethodDispatcher(703, new MethodInvoke(RebornPokemons_703));
			AddMethodDispatcher(704, new MethodInvoke(LearnTalent_704));
			AddMethodDispatcher(705, new MethodInvoke(ResetTalent_705));
			// A single entry stands alone at 710, with no registered id between 705 and 710 or
			// between 710 and 720.
			AddMethodDispatcher(710, new MethodInvoke(ChangeUniversalBell_710));
			// Four consecutive ids, 720 through 723, are registered here.
			AddMethodDispatcher(720, new MethodInvoke(LockNewEquip_720));
			AddMethodDispatcher(721, new MethodInvoke(EquipNewEquip_721));
			AddMethodDispatcher(722, new MethodInvoke(UnequipNewEquip_722));
			AddMethodDispatcher(723, new MethodInvoke(UpgradeNewEquip_723));
			// This stretch is broken into short pieces. Ids 730 to 732 run together, then 735
			// stands alone, then 737 to 744 form a run of eight. Ids 733, 734, 736 and 745 have no
			// entry.
			AddMethodDispatcher(730, new MethodInvoke(GetTreasureInfo_730));
			AddMethodDispatcher(731, new MethodInvoke(GetTreasureRevenge_731));
			AddMethodDispatcher(732, new MethodInvoke(SetTreasureTeam_732));
			// Single entry between the 730–732 run and the run that starts at 737.
			AddMethodDispatcher(735, new MethodInvoke(AttackTreasureEnd_735));
			// The eight ids 737 through 744 follow without a break; the next entry is 746.
			AddMethodDispatcher(737, new MethodInvoke(GetTreasureReward_737));
			AddMethodDispatcher(738, new MethodInvoke(OpenHunt_738));
			AddMethodDispatcher(739, new MethodInvoke(GetDailyVipGift_739));
			AddMethodDispatcher(740, new MethodInvoke(SetPetPvpPm_740));
			AddMethodDispatcher(741, new MethodInvoke(GetThroneInfo_741));
			AddMethodDispatcher(742, new MethodInvoke(EndThroneBattle_742));
			AddMethodDispatcher(743, new MethodInvoke(BuyThrnoeCount_743));
			AddMethodDispatcher(744, new MethodInvoke(SetThroneTeam_744));
			// Thirty-five consecutive entries, 746 through 780, follow here, the third longest run
			// in the table.
			AddMethodDispatcher(746, new MethodInvoke(GetMapInfo_746));
			AddMethodDispatcher(747, new MethodInvoke(RecordMapData_747));
			AddMethodDispatcher(748, new MethodInvoke(MapSpeed_748));
			AddMethodDispatcher(749, new MethodInvoke(OnCatchDiscardPm_749));
			AddMethodDispatcher(750, new MethodInvoke(OnCatchSuccess_750));
			AddMethodDispatcher(751, new MethodInvoke(GetGashapon_751));
			AddMethodDispatcher(752, new MethodInvoke(OpenElfCenter_752));
			AddMethodDispatcher(753, new MethodInvoke(GetElfCenterReward_753));
			AddMethodDispatcher(754, new MethodInvoke(GetTreasureBattleStart_754));
			AddMethodDispatcher(755, new MethodInvoke(GetTreasurePlayerInfo_755));
			AddMethodDispatcher(756, new MethodInvoke(ExitTreasure_756));
			AddMethodDispatcher(757, new MethodInvoke(GetCreateShortcut_757));
			AddMethodDispatcher(758, new MethodInvoke(GetCatchPoKemon_758));
			AddMethodDispatcher(759, new MethodInvoke(UnlockTalent_759));
			AddMethodDispatcher(760, new MethodInvoke(UnlockLastTalent_760));
			AddMethodDispatcher(761, new MethodInvoke(GetThroneRank_761));
			AddMethodDispatcher(762, new MethodInvoke(GetAllCatchPm_762));
			AddMethodDispatcher(763, new MethodInvoke(EndChallenge_763));
			AddMethodDispatcher(764, new MethodInvoke(StartChallenge_764));
			AddMethodDispatcher(765, new MethodInvoke(UnLockTreasureTeam_765));
			AddMethodDispatcher(766, new MethodInvoke(GetLevelInfo_766));
			AddMethodDispatcher(767, new MethodInvoke(RefreshFragmentsShop_767));
			AddMethodDispatcher(768, new MethodInvoke(BuyPmFragment_768));
			AddMethodDispatcher(769, new MethodInvoke(GetMosdkGift_769));
			AddMethodDispatcher(770, new MethodInvoke(GetFragmentsShopInfo_770));
			AddMethodDispatcher(771, new MethodInvoke(GetWbVipItem_771));
			AddMethodDispatcher(772, new MethodInvoke(ClearTreasureTime_772));
			AddMethodDispatcher(773, new MethodInvoke(GetBeastTaskInfo_773));
			AddMethodDispatcher(774, new MethodInvoke(BuyBeastShop_774));
			AddMethodDispatcher(775, new MethodInvoke(GetBeastQuestReward_775));
			AddMethodDispatcher(776, new MethodInvoke(AutoPassLevel_776));
			AddMethodDispatcher(777, new MethodInvoke(GetMissionQuestReward_777));
			AddMethodDispatcher(778, new MethodInvoke(SuperGashapon_778));
			AddMethodDispatcher(779, new MethodInvoke(GetElfTask_779));
			AddMethodDispatcher(780, new MethodInvoke(GetElfTaskReward_780));
			// Ids 781 to 789 have no entry. This final run covers the eight ids 790 through 797.
			AddMethodDispatcher(790, new MethodInvoke(ApplyCrossServerElfContest_790));
			AddMethodDispatcher(791, new MethodInvoke(StartCrossServerElfContestBattle_791));
			AddMethodDispatcher(792, new MethodInvoke(MatchElfContestPlayers_792));
			AddMethodDispatcher(793, new MethodInvoke(EndBttleElfContest_793));
			AddMethodDispatcher(794, new MethodInvoke(BuyBttleElfContestCount_794));
			AddMethodDispatcher(795, new MethodInvoke(InitDonate_795));
			AddMethodDispatcher(796, new MethodInvoke(DonateOther_796));
			// Highest id in the table. With this call the constructor has made 330
			// AddMethodDispatcher calls, one for each id from 1 onward, and construction ends with
			// no further setup.
			AddMethodDispatcher(797, new MethodInvoke(ReplenishSign_797));
		}
	}
}
