/*
 * Computes, refreshes and pays out the player's quest progress, and checks or generates player
 * names that do not clash with existing ones. GetQuestProgress turns a quest category and type
 * into one number, read either from the shared _questProgress counters or computed on the spot
 * from pets, equipment, team, guild and battle state. UpdateQuestProgress and GetActiveReward call
 * it for every quest in a list. GetQuestReward calls it for one quest before granting the table
 * reward, may zero Wizard counters through ResetWizardQuestProgress, and then sends the changed
 * list to the client. NameLimit and EmojiCheck reject malformed names, and DiceName and
 * CheckSameName look names up in the t_player table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using EasyGame;
using System.Text.RegularExpressions;

namespace Pokemon
{
    public partial class PokemonPlayer : Player
    {
        #region  任务
        /// <summary>
        /// Returns the current progress value for one kind of quest, and the callers below compare
        /// it with a quest's limit. Achieve mostly reads lifetime counters or live state, Daily
        /// reads the counters prefixed daily or d, and Wizard reads those prefixed w, though
        /// several types reuse the live Achieve value for Wizard. A category outside these three
        /// logs an error and yields 0, as does any type without a case. Subway and SubwayCount
        /// yield 0 for every category.
        /// </summary>
        private int GetQuestProgress(QuestCategory category, QuestType type)    //获取一个玩家任务列表的进度信息
        {
            // Starts at 0 because this is both the fallback result and the running maximum for the
            // scans below, so an empty pet, equipment or badge list yields 0.
            int progress = 0;
            // Local references to the shared per-player state; the method only reads through them
            // and assigns nothing back.
            QuestProgress questProgress = _questProgress;
            List<PmInfo> pms = _pms;
            TeamConfig team = _team;
            switch (type)
            {
                case QuestType.Upgrade:
                    {
                        // Each category reads its own stored counter, so the Achieve, Daily and
                        // Wizard values can differ for the same type.
                        if (category == QuestCategory.Achieve) progress = questProgress.elfUpgrade;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyElfUpgrade;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wElfUpgrade;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.ChallengeBoss:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.challengeBoss;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyChallengeBoss;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wChallengeBoss;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.Gashapon:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            // Achievement gacha progress is a live total of the count field over
                            // every Ext.gashapon entry, not a stored counter; for example, entries
                            // with counts 3 and 5 give 8.
                            for (int i = 0, n = Ext.gashapon.Count; i < n; ++i) progress += Ext.gashapon[i].count;
                        }
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyGashapon;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wGashapon;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);

                    }
                    break;
                case QuestType.SpBattle:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.spBattle;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailySpBattle;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wSpBattle;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.PvPWin:
                    {
                        // Lifetime PvP wins come from _pvpInfo, which may be null, and a null
                        // value counts as 0 wins.
                        if (category == QuestCategory.Achieve) progress = _pvpInfo == null ? 0 : _pvpInfo.win;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyPvPWin;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wPvPWin;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.WarPower:
                    {
                        // Achieve uses the current fight value and Wizard its own stored counter.
                        // Daily uses the gain since the day's starting value, so maxFight 1500 and
                        // dailyStartFight 1200 give 300.
                        if (category == QuestCategory.Achieve) progress = Info.fight;
                        else if (category == QuestCategory.Daily) progress = questProgress.maxFight - questProgress.dailyStartFight;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wFight;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.Collection:
                    {
                        // Progress is the number of entries in the matching collection list, and
                        // List.Count counts every entry, duplicates included.
                        if (category == QuestCategory.Achieve) progress = _activityInfo.collections.Count;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyCollections.Count;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wCollections.Count;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.EnterHunt:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.enterHunt;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyEnterHunt;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wEnterHunt;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.TowerLevel:// 塔内达到X层
                    {
                        // Tower progress for Achieve and Wizard is the best floor reached so far
                        // in _battleProgress, which is why ResetWizardQuestProgress refuses to
                        // reset this type.
                        if (category == QuestCategory.Achieve) progress = _battleProgress.maxTowerLv;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyTowerLv;
                        else if (category == QuestCategory.Wizard) progress = _battleProgress.maxTowerLv;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.NormalLevel:
                    {
                        // Achieve and Wizard take the value of Ext.levelId itself as progress.
                        if (category == QuestCategory.Achieve) progress = Ext.levelId;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyChallengeBoss;
                        else if (category == QuestCategory.Wizard) progress = Ext.levelId;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.IncubatorEggPhase:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            // Highest star value among all pets, and the Wizard branch below
                            // repeats the same scan.
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                if (pms[i].Data.star > progress) progress = pms[i].Data.star;
                            }
                        }
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyPmStar;
                        else if (category == QuestCategory.Wizard)
                        {
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                if (pms[i].Data.star > progress) progress = pms[i].Data.star;
                            }
                        }
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.EquipmentLevel:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            // Highest level among _newEquips, shared by Achieve and Wizard.
                            for (int i = 0, n = _newEquips.Count; i < n; ++i)
                            {
                                if (_newEquips[i].level > progress) progress = _newEquips[i].level;
                            }
                        }
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyBringLv;
                        else if (category == QuestCategory.Wizard)
                        {
                            for (int i = 0, n = _newEquips.Count; i < n; ++i)
                            {
                                if (_newEquips[i].level > progress) progress = _newEquips[i].level;
                            }
                        }
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.PlayerBadge:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            for (int i = 0, n = team.badges.Count; i < n; ++i)
                            {
                                // Each badge id is resolved through the badge table, and ids
                                // without a table row are skipped. Progress is the highest badge
                                // level found, so badges of level 2 and 5 give 5.
                                TPlayerBadge tpb = GameTables.GetTPlayerBadge(team.badges[i]);
                                if (tpb != null) if (tpb.data.level > progress) progress = tpb.data.level;
                            }
                        }
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyBadgeLv;
                        else if (category == QuestCategory.Wizard)
                        {
                            for (int i = 0, n = team.badges.Count; i < n; ++i)
                            {
                                TPlayerBadge tpb = GameTables.GetTPlayerBadge(team.badges[i]);
                                if (tpb != null) if (tpb.data.level > progress) progress = tpb.data.level;
                            }
                        }
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.ChargeCount:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.donateCount;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyDonateCount;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wDonateCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.IVFresh:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.ivFreshCount;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyIvFreshCount;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wIvFreshCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.Frier:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            int avg;
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                PokemonStats iv = pms[i].Data.iv;
                                // Per pet, the six IV stats are averaged with integer division,
                                // which truncates: 31, 31, 31, 31, 31 and 30 sum to 185 and give
                                // 30. Progress is the best such average over all pets.
                                avg = (iv.atk + iv.def + iv.hp + iv.spAtk + iv.spDef + iv.speed) / 6;
                                if (avg > progress) progress = avg;
                            }
                        }
                        else if (category == QuestCategory.Daily) progress = 0;//no refer
                        else if (category == QuestCategory.Wizard)
                        {
                            int avg;
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                PokemonStats iv = pms[i].Data.iv;
                                avg = (iv.atk + iv.def + iv.hp + iv.spAtk + iv.spDef + iv.speed) / 6;
                                if (avg > progress) progress = avg;
                            }
                        }
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.TowerWinCount:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.towerWinCount;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyTowerLv;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wTowerWinCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.LineUp:
                    {
                        if (category == QuestCategory.Achieve) progress = team.roles.Count;
                        else if (category == QuestCategory.Daily) progress = 0;//无日常
                        else if (category == QuestCategory.Wizard) progress = team.roles.Count;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.Evolve:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.evolveCount;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyEvolveCount;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wEvolveCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.Advanced:
                    {
                        if (category == QuestCategory.Achieve)
                            progress = questProgress.advancedCount;
                        else if (category == QuestCategory.Daily)
                            progress = questProgress.dailyAdvancedCount;
                        else if (category == QuestCategory.Wizard)
                            progress = questProgress.wAdvancedCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.Effort:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                PokemonStats effort = pms[i].Data.effort;
                                // avg holds the plain sum of the six effort values with no
                                // division, so 252, 252 and 4 give 508. Progress is the largest
                                // sum over all pets.
                                int avg = effort.atk + effort.def + effort.hp + effort.spAtk + effort.spDef + effort.speed;
                                if (avg > progress) progress = avg;
                            }
                        }
                        else if (category == QuestCategory.Daily)
                            progress = 0;//no refer
                        else if (category == QuestCategory.Wizard)
                        {
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                PokemonStats effort = pms[i].Data.effort;
                                int avg = effort.atk + effort.def + effort.hp + effort.spAtk + effort.spDef + effort.speed;
                                if (avg > progress) progress = avg;
                            }
                        }
                        else
                        {
                            Log.Error("GetQuestProgress:invalid category:{0}", category);
                        }
                    }
                    break;
                case QuestType.InTimacy:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                // Highest intimacy level among all pets, with Wizard repeating the
                                // same scan.
                                int level = pms[i].Data.intimacyLv;
                                if (level > progress) progress = level;
                            }
                        }
                        else if (category == QuestCategory.Daily)
                            progress = 0;//no refer
                        else if (category == QuestCategory.Wizard)
                        {
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                int level = pms[i].Data.intimacyLv;
                                if (level > progress) progress = level;
                            }
                        }
                        else
                        {
                            Log.Error("GetQuestProgress:invalid category:{0}", category);
                        }
                    }
                    break;
                case QuestType.UnlockSkill:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                // Counts the non-zero entries of a pet's skill list and does not
                                // count zero entries. Skills 12, 0, 7, 0 give 2, and progress is
                                // the best count over all pets.
                                int count = pms[i].Data.skills.Count(e => e != 0);
                                if (count > progress) progress = count;
                            }
                        }
                        else if (category == QuestCategory.Daily)
                            progress = 0;//no refer
                        else if (category == QuestCategory.Wizard)
                        {
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                int count = pms[i].Data.skills.Count(e => e != 0);
                                if (count > progress) progress = count;
                            }
                        }
                        else
                        {
                            Log.Error("GetQuestProgress:invalid category:{0}", category);
                        }
                    }
                    break;
                case QuestType.Character:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.natureFreshCount;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyNatureFreshCount;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wNatureFreshCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.ChaosNum:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            int count = 0;
                            // Adds up each team level value modulo 100, keeping only its last two
                            // decimal digits. Levels 305 and 1207 contribute 5 and 7, for a total
                            // of 12.
                            for (int i = 0, n = team.levels.Count; i < n; ++i) count += (team.levels[i] % 100);
                            progress = count;
                        }
                        else if (category == QuestCategory.Daily)
                            progress = 0;//no refer
                        else if (category == QuestCategory.Wizard)
                        {
                            int count = 0;
                            for (int i = 0, n = team.levels.Count; i < n; ++i) count += (team.levels[i] % 100);
                            progress = count;
                        }
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.EquipLv:
                    {
                        if (category == QuestCategory.Achieve)
                        {
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                // Counts the non-null slots of a pet's newEquip collection and
                                // keeps the largest count over all pets.
                                int count = pms[i].Info.newEquip.Count(e => e != null);
                                if (count > progress) progress = count;
                            }
                        }
                        else if (category == QuestCategory.Daily)
                            progress = 0;//no refer
                        else if (category == QuestCategory.Wizard)
                        {
                            for (int i = 0, n = pms.Count; i < n; ++i)
                            {
                                int count = pms[i].Info.newEquip.Count(e => e != null);
                                if (count > progress) progress = count;
                            }
                        }
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.Fatigue:
                    {
                        // Counts the pets whose Data.slot equals 0.
                        if (category == QuestCategory.Achieve)
                            progress = pms.Count(p => p.Data.slot == 0);
                        else if (category == QuestCategory.Daily)
                            progress = 0;//no refer
                        else if (category == QuestCategory.Wizard)
                            progress = pms.Count(p => p.Data.slot == 0);
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.OneKeyBattle:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.quickBattleCount;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyQuickBattleCount;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wQuickBattleCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);

                    }
                    break;
                case QuestType.OpenXinYueStore:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.shopFreshCount;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyShopFreshCount;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wShopFreshCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.KillCount://撤回赠送
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.callbackCount;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyCallbackCount;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wCallbackCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.LoginCount:
                    {
                        // Daily login progress reads signState directly instead of a daily
                        // counter, so the quest sees whatever number that field holds.
                        if (category == QuestCategory.Achieve) progress = questProgress.signCount;
                        else if (category == QuestCategory.Daily) progress = questProgress.signState;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wSignCount;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.GuildNumber:
                    {
                        // Guild membership is either 1 or 0: 1 while Guild is non-null, otherwise
                        // 0.
                        if (category == QuestCategory.Achieve) progress = Guild == null ? 0 : 1;
                        else if (category == QuestCategory.Daily) progress = 0;//无日常
                        else if (category == QuestCategory.Wizard) progress = Guild == null ? 0 : 1;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.DistributionReward:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.loveLv;
                        else if (category == QuestCategory.Daily) progress = questProgress.dLoveLv;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wLoveLv;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.IncreaseValues:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.baseValue;
                        else if (category == QuestCategory.Daily) progress = questProgress.dBaseValue;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wBaseValue;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.CarryEquipment:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.bringLv;
                        else if (category == QuestCategory.Daily) progress = questProgress.dailyBringLv;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wBringLv;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.SpellCasting:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.learnSkill;
                        else if (category == QuestCategory.Daily) progress = questProgress.dLearnSkill;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wLearnSkill;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.SetEngage:
                    {
                        if (category == QuestCategory.Achieve) progress = questProgress.eEngage;
                        else if (category == QuestCategory.Daily) progress = questProgress.dEngage;
                        else if (category == QuestCategory.Wizard) progress = questProgress.wEngage;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.AddFriends:
                    {
                        // Only the Wizard category has a source for this type, so Achieve and
                        // Daily always report 0.
                        if (category == QuestCategory.Achieve) progress = 0;//无成就
                        else if (category == QuestCategory.Daily) progress = 0;//无日常
                        else if (category == QuestCategory.Wizard) progress = questProgress.wApplyFriend;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                case QuestType.PlayerLevel:
                    {
                        // Player level is read live for Achieve and Wizard, and Daily reports 0.
                        if (category == QuestCategory.Achieve) progress = Info.level;
                        else if (category == QuestCategory.Daily) progress = 0;
                        else if (category == QuestCategory.Wizard) progress = Info.level;
                        else Log.Error("GetQuestProgress:invalid category:{0}", category);
                    }
                    break;
                // Subway and SubwayCount have empty cases, so their progress stays 0 in every
                // category.
                case QuestType.Subway:
                    {
                    }
                    break;
                case QuestType.SubwayCount:
                    {
                    }
                    break;
                // These six cases (CatchPetCount through ComposeCount) ignore category: Achieve,
                // Daily and Wizard quests all read the same counter. ResetWizardQuestProgress
                // zeroes that same counter, so claiming a resettable Wizard quest of these types
                // also lowers the Achieve and Daily values.
                case QuestType.CatchPetCount:
                    {
                        // 捕捉精灵总次数
                        progress = questProgress.catchPetCount;
                    }
                    break;
                case QuestType.BroodCount:
                    {
                        progress = questProgress.broodCount;
                        // 完美个体精灵
                    }
                    break;
                case QuestType.TitleCount:
                    {
                        progress = questProgress.titleCount;
                        // 头衔数量
                    }
                    break;
                case QuestType.TalentCount:
                    {
                        // 天赋个数
                        progress = questProgress.talentCount;
                    }
                    break;
                case QuestType.FollowCount:
                    {
                        progress = questProgress.followCount;
                        // 跟随精灵
                    }
                    break;
                case QuestType.ComposeCount:
                    {
                        progress = questProgress.composeCount;
                        // 融合次数
                    }
                    break;
                // Any type without its own case, Gym among them, logs an error and leaves progress
                // at 0.
                default:
                    {
                        Log.Error("GetQuestProgress:invalid quest type:{0},category:{1}", type, category);
                    }
                    break;
            }
            return progress;
        }

        /// <summary>
        /// Recomputes the stored progress of every quest in one category list, then saves and
        /// announces the list when needed. A quest whose id no longer exists in the quest table is
        /// removed from the list. If any value changed, the matching Update...Quests(true) call
        /// runs. The client gets the list only when force is true and either something changed or
        /// notify asks for it. Passing force false lets a caller send the list itself, as
        /// GetQuestReward does.
        /// </summary>
        public void UpdateQuestProgress(QuestCategory category, bool notify = false, bool force = true)
        {
            List<Quest> quests;
            switch (category)
            {
                case QuestCategory.Daily: quests = _dailyQuests; break;
                case QuestCategory.Achieve: quests = _achieveQuests; break;
                case QuestCategory.Wizard: quests = _wizardQuests; break;
                // An unknown category logs a warning and returns without touching any list or
                // sending anything.
                default:
                    {
                        Log.Warning("UpdateQuestProgress:invalid catagory:{0}", category);
                        return;
                    }
            }

            bool flag = false;
            // n is cached, so removals inside the loop must also decrement it.
            for (int i = 0, n = quests.Count; i < n; ++i)
            {
                Quest quest = quests[i];
                TQuest tq = GameTables.GetTQuest(quest.id);
                if (tq == null)
                {
                    // Removing shifts the next quest into slot i, so --i makes the loop revisit
                    // that slot and --n keeps the bound equal to the shortened count. Removal
                    // alone does not set flag, so a list that only lost quests is sent only when
                    // notify is set.
                    quests.RemoveAt(i);
                    --i;
                    --n;
                    continue;
                }

                // Progress is looked up by the table's quest type, so every quest of the same type
                // and category gets the same value.
                int progress = GetQuestProgress(category, tq.type);
                if (progress != quest.progress)
                {
                    quest.progress = progress;
                    flag = true;
                }
            }

            // The Update call runs only when at least one value changed. No default case is needed
            // because an invalid category has already returned above.
            if (flag)
            {
                switch (category)
                {
                    case QuestCategory.Daily: { UpdateDailyQuests(true); break; }
                    case QuestCategory.Achieve: { UpdateAchieveQuests(true); break; }
                    case QuestCategory.Wizard: { UpdateWizardQuests(true); break; }
                }
            }

            // Sending to the client is separate from the Update call: it needs force, plus either
            // a change or an explicit notify request.
            if (force && (flag || notify)) IGameNotifyProxy.OnQuest(Connection, category, quests);
        }

        // 重置天降任务道具进度
        public void ResetWizardQuestProgress(QuestType type)
        {
            // Zeroes the Wizard-side counter behind one quest type, and GetQuestReward calls it
            // after claiming a Wizard quest whose table reset flag is non-zero. Types whose
            // progress is derived from live state, such as tower floor, pet stars, badges or
            // player level, only log an error. Only _questProgress is changed here: nothing is
            // sent or recounted, so callers follow with their own progress update.
            QuestProgress questProgress = _questProgress;
            switch (type)
            {
                case QuestType.Upgrade:
                    {
                        questProgress.wElfUpgrade = 0;
                        break;
                    }
                case QuestType.ChallengeBoss:
                    {
                        questProgress.wChallengeBoss = 0;
                        break;
                    }
                case QuestType.Gashapon:
                    {
                        questProgress.wGashapon = 0;
                        break;
                    }
                case QuestType.SpBattle:
                    {
                        questProgress.wSpBattle = 0;
                        break;
                    }
                case QuestType.PvPWin:
                    {
                        questProgress.wPvPWin = 0;
                        break;
                    }
                case QuestType.WarPower:
                    {
                        questProgress.wFight = 0;
                        break;
                    }
                case QuestType.Collection:
                    {
                        // Collection progress is a list count, so a reset replaces the list with a
                        // new empty one instead of setting a number.
                        questProgress.wCollections = new List<int>();
                        break;
                    }
                case QuestType.EnterHunt:
                    {
                        questProgress.wEnterHunt = 0;
                        break;
                    }
                // GetQuestProgress reads this counter for Achieve and Daily CatchPetCount quests
                // too, so this reset lowers their progress as well.
                case QuestType.CatchPetCount:
                    {
                        questProgress.catchPetCount = 0;
                        break;
                    }
                // Tower progress is the lifetime best floor in _battleProgress, not a Wizard
                // counter, so there is nothing here to zero.
                case QuestType.TowerLevel:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.NormalLevel:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                // Wizard progress for this type is the highest pet star, derived on each query, so
                // no stored counter exists to reset.
                case QuestType.IncubatorEggPhase:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.EquipmentLevel:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.PlayerBadge:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.ChargeCount:
                    {
                        questProgress.wDonateCount = 0;
                        break;
                    }
                case QuestType.IVFresh:
                    {
                        questProgress.wIvFreshCount = 0;
                        break;
                    }
                // Frier progress is computed from the pets' IVs every time, so it is refused here.
                case QuestType.Frier:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.TowerWinCount:
                    {
                        questProgress.wTowerWinCount = 0;
                        break;
                    }

                case QuestType.LineUp:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.Evolve:
                    {
                        questProgress.wEvolveCount = 0;
                        break;
                    }
                case QuestType.Advanced:
                    {
                        questProgress.wAdvancedCount = 0;
                        break;
                    }
                case QuestType.Effort:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.InTimacy:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.UnlockSkill:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.Character:
                    {
                        questProgress.wNatureFreshCount = 0;
                        break;
                    }
                case QuestType.ChaosNum:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.EquipLv:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.Fatigue:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.OneKeyBattle:
                    {
                        questProgress.wQuickBattleCount = 0;
                        break;
                    }
                case QuestType.OpenXinYueStore:
                    {
                        questProgress.wShopFreshCount = 0;
                        break;
                    }
                case QuestType.KillCount:
                    {
                        questProgress.wCallbackCount = 0;
                        break;
                    }
                case QuestType.LoginCount:
                    {
                        questProgress.wSignCount = 0;
                        break;
                    }
                case QuestType.GuildNumber:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.DistributionReward:
                    {
                        questProgress.wLoveLv = 0;
                        break;
                    }
                case QuestType.IncreaseValues:
                    {
                        questProgress.wBaseValue = 0;
                        break;
                    }
                case QuestType.CarryEquipment:
                    {
                        questProgress.wBringLv = 0;
                        break;
                    }
                case QuestType.SpellCasting:
                    {
                        questProgress.wLearnSkill = 0;
                        break;
                    }
                case QuestType.SetEngage:
                    {
                        questProgress.wEngage = 0;
                        break;
                    }
                case QuestType.AddFriends:
                    {
                        questProgress.wApplyFriend = 0;
                        break;
                    }
                case QuestType.PlayerLevel:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                // Gym has no case in GetQuestProgress either, so it is refused here.
                case QuestType.Gym:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
                case QuestType.Subway:
                    {
                        questProgress.wSubwayCount = 0;
                        //地铁Wizard
                        break;
                    }
                case QuestType.SubwayCount:
                    {
                        questProgress.wSubwayLv = 0;
                        break;
                    }
                // Like CatchPetCount, BroodCount and the four types after it use one counter
                // across all categories, so these resets also affect Achieve and Daily quests of
                // the same type.
                case QuestType.BroodCount:
                    {
                        questProgress.broodCount = 0;
                        // 完美个体精灵
                    }
                    break;
                case QuestType.TitleCount:
                    {
                        questProgress.titleCount = 0;
                        // 头衔数量
                    }
                    break;
                case QuestType.TalentCount:
                    {
                        questProgress.talentCount = 0;
                        // 天赋个数
                    }
                    break;
                case QuestType.FollowCount:
                    {
                        questProgress.followCount = 0;
                        // 跟随精灵
                    }
                    break;
                case QuestType.ComposeCount:
                    {
                        questProgress.composeCount = 0;
                        // 融合次数
                    }
                    break;
                // Any other type logs an error and changes nothing.
                default:
                    {
                        Log.Error("ResetWizardQuestProgress:can not reset:{0}", type);
                        break;
                    }
            }
        }
        /// <summary>
        /// Returns the player's own list object for the category, not a copy, so any change the
        /// caller makes alters the player's quests directly. An unknown category logs an error and
        /// returns a fresh empty list, so callers never get null.
        /// </summary>
        public List<Quest> GetQuests(QuestCategory category)  //获取当前玩家的任务
        {
            List<Quest> quests;
            switch (category)
            {
                case QuestCategory.Daily: quests = _dailyQuests; break;
                case QuestCategory.Achieve: quests = _achieveQuests; break;
                case QuestCategory.Wizard: quests = _wizardQuests; break;
                default:
                    {
                        Log.Error("GetQuests:invalid category:{0}", category);
                        return new List<Quest>();
                    }
            }
            return quests;
        }

        /// <summary>
        /// Grants the table reward for one completed quest and refreshes its category. Returns null
        /// when the id is not in the quest table, the category is unknown, the player lacks the
        /// quest, the reward was already taken, or live progress is below task.limite. Otherwise it
        /// returns the reply filled by GetReward. A claimed quest is marked by setting its state to
        /// its own id. Afterwards new quests may be added, progress is recounted without sending,
        /// the list is updated, and the client gets one OnQuest message.
        /// </summary>
        public GetMailItemRet GetQuestReward(int id, bool log = true)     //领取任务奖励
        {
            TQuest task = GameTables.GetTQuest(id);
            if (task == null)
            {
                return null;
            }
            // The category comes from the table row, not from the caller, so the id alone decides
            // which list is searched.
            QuestCategory category = (QuestCategory)task.category;
            QuestType type = task.type;

            GetMailItemRet reply = new GetMailItemRet();

            List<Quest> quests;
            if (category == QuestCategory.Achieve) quests = _achieveQuests;
            else if (category == QuestCategory.Daily) quests = _dailyQuests;
            else if (category == QuestCategory.Wizard) quests = _wizardQuests;
            else
            {
                Log.Error("GetQuestReward:invalid category:{0}", category);
                return null;
            }
            // Only quests already present in the player's list can be claimed; a matching table
            // row alone is not enough.
            int index = quests.FindIndex(q => q.id == id);
            if (index == -1)
            {
                Log.Error("GetQuestReward:no cuch quest,id:{0},category:{1}", id, category);
                return null;
            }

            Quest quest = quests[index];
            // A state equal to the quest id is the claimed marker, which is set further down after
            // a successful claim.
            if (quest.state == id)
            {
                Log.Error("GetQuestReward:has got,id:{0},category:{1},type:{2}", id, category, type);
                return null;
            }

            // Progress is recomputed live instead of trusting quest.progress, which only changes
            // when UpdateQuestProgress or this method writes it.
            int progress = GetQuestProgress(category, type);
            if (progress < task.limite)
            {
                // On this early return the stored progress is still refreshed in memory, but no
                // Update call or notification happens. Passing log as false suppresses the
                // warning.
                quest.progress = progress;
                if (log) Log.Warning("GetQuestReward:do not reach,id:{0},{1}/{2}", id, progress, task.limite);
                return null;
            }

            // The reward is granted before the state is marked, and GetReward fills reply, which
            // is what the caller gets back.
            GetReward(ref reply, task.parsedReward, "任务完成获得");
            quest.state = quest.id;
            // Only Wizard quests with a non-zero reset value in the table zero their counter, so
            // the next Wizard quest of that type starts from 0. UpdateQuestProgress(true) here is
            // an overload that takes a single bool.
            if (category == QuestCategory.Wizard && task.reset != 0)
            {
                ResetWizardQuestProgress(type);
                UpdateQuestProgress(true);
            }
            // CheckNewQuest receives the list by ref, and its result becomes the notify flag.
            // force false keeps UpdateQuestProgress from sending, because the OnQuest call below
            // always sends the list once.
            bool notify = GameTables.CheckNewQuest(category, ref quests);
            UpdateQuestProgress(category, notify, false);
            // The matching Update...Quests(true) runs every time here, even if UpdateQuestProgress
            // already called it because a value changed.
            if (category == QuestCategory.Achieve) UpdateAchieveQuests(true);
            else if (category == QuestCategory.Daily) UpdateDailyQuests(true);
            else if (category == QuestCategory.Wizard) UpdateWizardQuests(true);

            IGameNotifyProxy.OnQuest(Connection, category, quests);
            return reply;
        }

        /// <summary>
        /// Claims a reward from _missionQuest, where state 1 marks a claimed quest and
        /// quest.progress is compared with Ext.levelId. Returns null if the id is missing from the
        /// quest table or the mission list, the reward was already taken, or levelId has not passed
        /// quest.progress. Otherwise it grants the reward, sets state to 1 and calls
        /// UpdateMissionQuest(true).
        /// </summary>
        public GetMailItemRet GetMissionQuestReward(int id)     //领取任务奖励
        {
            TQuest task = GameTables.GetTQuest(id);
            if (task == null)
            {
                EasyGame.Log.Error("数据表不存在的任务id:{0}", id);
                return null;
            }

            // FirstOrDefault yields null for a missing id and the first entry when an id appears
            // more than once.
            Quest quest = _missionQuest.FirstOrDefault(e => e.id == id);
            if (quest == null)
            {
                EasyGame.Log.Error("不存在的任务id:{0}", id);
                return null;
            }

            // Unlike the other quest lists, claimed is marked by state 1 here, not by the quest
            // id.
            if (quest.state == 1)   
            {
                EasyGame.Log.Warning("该奖励已经领取过");
                return null;
            }

            var ext = Ext;
            // The check is strict: with quest.progress 10, a levelId of 10 is refused and 11 or
            // more succeeds.
            if (ext.levelId <= quest.progress) //玩家未达到领取条件
            {
                EasyGame.Log.Warning("玩家未达到领取条件");
                return null;
            }

            GetMailItemRet reply = new GetMailItemRet();
            GetReward(ref reply, task.parsedReward, "关卡任务奖励");
            quest.state = 1;
            UpdateMissionQuest(true);
            return reply;
        }

        /// <summary>
        /// Grants a daily activity chest once the summed activity points of completed daily quests
        /// reach the chest's requirement. Ids already in _activityInfo.dailyActive are refused, so
        /// each chest can be claimed once while its id stays in that list. A quest counts if its
        /// reward was claimed or its live progress reaches task.limite. Completed quests worth 20
        /// and 30 give 50, which is enough for a chest needing 40. Daily quests missing from the
        /// table are removed from _dailyQuests during the scan.
        /// </summary>
        public GetMailItemRet GetActiveReward(int id) //领取活跃度宝箱奖励
        {
            if (_activityInfo.dailyActive.Contains(id))
            {
                Log.Warning("GetActiveReward:has got id:{0}", id);
                return null;
            }

            TActiveReward tActiveReward = GameTables.GetTActiveReward(id);
            if (tActiveReward == null) return null;

            int actives = 0;
            for (int i = 0, n = _dailyQuests.Count; i < n; ++i)
            {
                Quest quest = _dailyQuests[i];
                TQuest task = GameTables.GetTQuest(quest.id);
                if (task == null)
                {
                    // Same in-place removal as UpdateQuestProgress: --i revisits the shifted slot
                    // and --n shrinks the cached bound. Nothing is sent for this removal.
                    _dailyQuests.RemoveAt(i);
                    --i;
                    --n;
                    continue;
                }

                // A claimed quest counts without recomputing progress, so a later drop in its
                // counter cannot take its points away.
                if (quest.state == quest.id)
                {
                    actives += task.active;
                    continue;
                }

                int progress = GetQuestProgress(QuestCategory.Daily, task.type);
                if (progress >= task.limite) actives += task.active;
            }
            // A total below the chest's requirement refuses the claim and leaves dailyActive
            // unchanged.
            if (actives < tActiveReward.active)
            {
                Log.Warning("GetActiveReward:not enough active:{0}", actives);
                return null;
            }

            var reply = new GetMailItemRet();
            GetReward(ref reply, tActiveReward.parsedReward, "任务活跃度");
            // The id is recorded only after the reward is granted, and this is what blocks a
            // second claim at the top of the method.
            _activityInfo.dailyActive.Add(id);
            UpdateDailyActive(true);
            return reply;
        }

        /// <summary>
        /// Returns true when the name must be rejected and false when it is acceptable. Whitespace
        /// is checked separately because the allowed range U+0080 to U+F000 includes the no-break
        /// and ideographic spaces. Surrogate pairs go to EmojiCheck because the surrogate block
        /// also lies inside that range. The pattern then allows only underscore, ASCII letters and
        /// digits, U+0080 to U+F000, and full-width digits and Latin letters. Any character in
        /// _invalidChars also rejects the name. An empty name fails the one-or-more match and is
        /// rejected.
        /// </summary>
        public static bool NameLimit(string name)
        {
            foreach (char ch in name)
            {
                if (char.IsWhiteSpace(ch))
                {
                    return true;
                }
            }
            if (EmojiCheck(name))
            {
                return true;
            }
            return !Regex.IsMatch(name, @"^[_a-zA-Z0-9\u0080-\uF000\uff10-\uff19\uff41-\uff5a\uff21-\uff3a]+$") || name.IndexOfAny(_invalidChars) != -1;
        }

        /// <summary>
        /// Matches any high surrogate followed by a low surrogate, which in UTF-16 is any character
        /// outside the Basic Multilingual Plane, emoji or not. An unpaired surrogate does not
        /// match.
        /// </summary>
        public static bool EmojiCheck(string s)
        {
            return Regex.IsMatch(s, @"[\uD800-\uDBFF][\uDC00-\uDFFF]");
        }

        /// <summary>
        /// Generates up to GameTables.Constant.diceNameCount random names for the male flag and
        /// returns the first one that no t_player row uses. If every attempt is taken, the last
        /// candidate is returned with the number of rows found for it appended, and that suffixed
        /// name is not looked up again. With a count of 0 the loop never runs, players stays null,
        /// and the initial empty nickName is returned. Database errors are not caught here.
        /// </summary>
        public async Task<string> DiceName(bool male)
        {
            // Parameterised query: the candidate name is bound to @p0 instead of being
            // concatenated into the SQL text.
            string sql = @"select name from t_player where name=@p0;";
            string nickName = "";
            List<string> players = null;
            // Each round produces one candidate and checks it, and players keeps the last result
            // so the fallback below can append its count.
            for (int i = 0, length = GameTables.Constant.diceNameCount; i < length; ++i)
            {
                nickName = NickNameGenarator.Next(male);
                players = await DatabaseMysql.QueryValuesAsync<string>(sql, nickName);
                if (players.Count == 0) return nickName;
            }

            return nickName + (players != null ? players.Count.ToString() : "");
        }

        // 制定名字重名规则 前端需接收捆绑的后台返回值 然后刷新初始随机名字的功能
        public async Task<string> CheckSameName(string nickName, bool male)
        {
            // Turns the requested nickname into one to return: a valid, unused name comes back
            // unchanged, and otherwise a replacement or a suffix is applied. Every path performs
            // at most one database lookup.
            string sql = @"select name from t_player where name=@p0;";
            // A null or empty name, one NameLimit rejects, or one that fails the word filter's
            // StringTest is replaced by a single generated name. That generated name is not run
            // through these checks itself.
            if (string.IsNullOrEmpty(nickName) || NameLimit(nickName) || !GameTables.WordFilter.StringTest(nickName)) nickName = NickNameGenarator.Next(male);
            List<string> players=null;
            try
            {
                players = await DatabaseMysql.QueryValuesAsync<string>(sql, nickName);
                // A free name is returned as it is. When the name is taken, control falls through
                // to the suffix after the try block.
                if (players.Count == 0) return nickName;
            }        

            catch (Exception ex)
            {
                // On any query failure the error is logged and Key.pid is appended instead of a
                // row count, so the result is returned without knowing whether the name is taken.
                Log.Error("{0}\n{1}\nnickName:{2}",
                      ex.Message,
                      ex.StackTrace, nickName);
                return nickName + Key.pid;
            }
            // A taken name gets the row count appended, so Ash with one existing row becomes Ash1.
            // The new name is not checked again.
            return nickName + players.Count + "";
        }
        #endregion
    }

}
