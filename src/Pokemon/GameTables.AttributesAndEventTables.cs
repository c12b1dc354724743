/*
 * Static GameTables helpers for three jobs: stat arithmetic on EquipAttributeAdd records, lookups
 * into loaded config tables, and parsing and validating event tables. A record can be filled from
 * a table row by parseEquipAttribute, rescaled in place by the furniture methods, merged into
 * another by addAttribute, and finally applied to a PmData's stats by addEquipAttribute. Most
 * lookups log through Log.Error on a missing key and return null or the type's default rather than
 * throwing. Event tables are kept per sid in dictionaries that the Set methods overwrite. The
 * Parse methods run each row's Parse and index the rows, and the Check methods reject rows whose
 * reward item types fail InvalidResource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using TEvent = System.Int32;

namespace Pokemon
{
    public static partial class GameTables
    {
        #region GameAndFurnitureAttribute
        /// <summary>
        /// Mutates r in place. All percentage fields are applied before any flat fields, so a
        /// percentage scales only the stat as it was on entry. For example, hp 1000 with hpPer 1
        /// and hp 50 gives (int)(1000*2)=2000 and then 2050; the reverse order would give 2100.
        /// Each step truncates toward zero through the int cast. hit, evade and critChance are flat
        /// additions only, and critChance lands in r.cri. critDamage, the damage percentages and
        /// the per-type skill fields are not read here.
        /// </summary>
        public static void addEquipAttribute(PmData r, EquipAttributeAdd attribute)
        {
            if (attribute.hpPer != 0.0)
            {
                // Zero values are skipped, which leaves the stat untouched instead of passing it
                // through a double round trip.
                r.hp = (int)(r.hp*(1.0 + attribute.hpPer));
            }
            if (attribute.atkPer != 0.0)
            {
                r.atk = (int)(r.atk*(1.0 + attribute.atkPer));
            }
            if (attribute.atkSpPer != 0.0)
            {
                r.spAtk = (int)(r.spAtk*(1.0 + attribute.atkSpPer));
            }
            if (attribute.defPer != 0.0)
            {
                r.def = (int)(r.def*(1.0 + attribute.defPer));
            }
            if (attribute.defSpPer != 0.0)
            {
                r.spDef = (int)(r.spDef*(1.0 + attribute.defSpPer));
            }
            if (attribute.spePer != 0.0)
            {
                r.speed = (int)(r.speed*(1.0 + attribute.spePer));
            }
            if (attribute.hp != 0.0)
            {
                r.hp = (int)(r.hp + attribute.hp);
            }
            if (attribute.atk != 0.0)
            {
                r.atk = (int)(r.atk + attribute.atk);
            }
            if (attribute.atkSp != 0.0)
            {
                r.spAtk = (int)(r.spAtk + attribute.atkSp);
            }
            if (attribute.def != 0.0)
            {
                r.def = (int)(r.def + attribute.def);
            }
            if (attribute.defSp != 0.0)
            {
                r.spDef = (int)(r.spDef + attribute.defSp);
            }
            if (attribute.spe != 0.0)
            {
                r.speed = (int)(r.speed + attribute.spe);
            }

            if (attribute.hit != 0.0)
            {
                r.hit = (int)(r.hit + attribute.hit);
            }

            if (attribute.evade != 0.0)
            {
                r.evade = (int)(r.evade + attribute.evade);
            }

            if (attribute.critChance != 0.0)
            {
                r.cri = (int)(r.cri + attribute.critChance);
            }
        }

        /// <summary>
        /// Accumulates r2 into r1 field by field, leaving r2 unchanged. Summing several records
        /// this way and then calling addEquipAttribute once means percentages add rather than
        /// compound: two hpPer of 1 become 2, giving a multiplier of 3 instead of 4.
        /// </summary>
        public static void addAttribute(EquipAttributeAdd r1, EquipAttributeAdd r2)
        {
            if (r2.atk != 0) r1.atk += r2.atk;
            if (r2.atkPer != 0) r1.atkPer += r2.atkPer;
            if (r2.atkSp != 0) r1.atkSp += r2.atkSp;
            r1.atkSpPer += r2.atkSpPer;
            if (r2.critChance != 0) r1.critChance += r2.critChance;
            if (r2.critDamage != 0) r1.critDamage += r2.critDamage;
            if (r2.def != 0) r1.def += r2.def;
            if (r2.defPer != 0) r1.defPer += r2.defPer;
            if (r2.defSp != 0) r1.defSp += r2.defSp;
            if (r2.defSpPer != 0) r1.defSpPer += r2.defSpPer;
            if (r2.demonSkill != 0) r1.demonSkill += r2.demonSkill;
            if (r2.dragonSkill != 0) r1.dragonSkill += r2.dragonSkill;
            if (r2.evade != 0) r1.evade += r2.evade;
            if (r2.evilSkill != 0) r1.evilSkill += r2.evilSkill;
            if (r2.fireSkill != 0) r1.fireSkill += r2.fireSkill;
            if (r2.grassSkill != 0) r1.grassSkill += r2.grassSkill;
            if (r2.hit != 0) r1.hit += r2.hit;
            if (r2.hp != 0) r1.hp += r2.hp;
            if (r2.hpPer != 0) r1.hpPer += r2.hpPer;
            if (r2.spe != 0) r1.spe += r2.spe;
            if (r2.spePer != 0) r1.spePer += r2.spePer;
            if (r2.waterSkill != 0) r1.waterSkill += r2.waterSkill;
            if (r2.iceSkill != 0 ) r1.iceSkill += r2.iceSkill;

            // The damage percentages and the type skills below are merged here, though
            // parseEquipAttribute and the furniture scalers do not touch them.
            if (r2.damageDownPer != 0 ) r1.damageDownPer += r2.damageDownPer;
            if (r2.damageUpPer != 0 ) r1.damageUpPer += r2.damageUpPer;
            if (r2.ghostSkill != 0 ) r1.ghostSkill += r2.ghostSkill;
            if (r2.generalSkill != 0 ) r1.generalSkill += r2.generalSkill;
            if (r2.electricSkill != 0 ) r1.electricSkill += r2.electricSkill;
            if (r2.insectSkill != 0 ) r1.insectSkill += r2.insectSkill;
            if (r2.flightSkill != 0 ) r1.flightSkill += r2.flightSkill;
            if (r2.groundSkill != 0 ) r1.groundSkill += r2.groundSkill;
            if (r2.rockSkill != 0 ) r1.rockSkill += r2.rockSkill;
            if (r2.grappleSkill != 0 ) r1.grappleSkill += r2.grappleSkill;
            if (r2.superSkill != 0 ) r1.superSkill += r2.superSkill;
            if (r2.steelSkill != 0 ) r1.steelSkill += r2.steelSkill;
            if (r2.poisonSkill != 0 ) r1.poisonSkill += r2.poisonSkill;
        }

        /// <summary>
        /// Adds one table row's values onto attribute rather than overwriting it, so calling this
        /// for several rows sums them. Only the listed fields are read from the row.
        /// </summary>
        public static void parseEquipAttribute(EquipAttributeAdd attribute, table_所有装备效果引用表 data)
        {
            attribute.atk += data.atk;
            attribute.atkPer += data.atkPer;
            attribute.atkSp += data.atkSp;
            attribute.atkSpPer += data.atkSpPer;
            attribute.critChance += data.critChance;
            attribute.critDamage += data.critDamage;
            attribute.def += data.def;
            attribute.defPer += data.defPer;
            attribute.defSp += data.defSp;
            attribute.defSpPer += data.defSpPer;
            attribute.demonSkill += data.demonSkill;
            attribute.dragonSkill += data.dragonSkill;
            attribute.evade += data.evade;
            attribute.evilSkill += data.evilSkill;
            attribute.fireSkill += data.fireSkill;
            attribute.grassSkill += data.grassSkill;
            attribute.hit += data.hit;
            attribute.hp += data.hp;
            attribute.hpPer += data.hpPer;
            attribute.spe += data.spe;
            attribute.spePer += data.spePer;
            attribute.waterSkill += data.waterSkill;
            attribute.iceSkill += data.iceSkill;
        }

        /// <summary>
        /// Rescales each positive field in place by currentQ/maxQ, then by (1+levelAdd) and
        /// (1+homeAdd), and truncates the result to int. For example, atk 100 with maxQ 200,
        /// currentQ 100, levelAdd 0.5 and homeAdd 0.25 gives 100/200*100=50, then 75, then 93.75,
        /// stored as 93. Fields that are zero or negative keep their value. Because the record is
        /// overwritten, a second call scales the already scaled numbers again, so pass a fresh copy
        /// each time.
        /// </summary>
        public static void parseFurnitureBaseAttribute(EquipAttributeAdd attribute, double maxQ, double currentQ, double levelAdd, double homeAdd)
        {
            // The divisor is a double, so a maxQ of zero produces infinity or NaN instead of
            // throwing.
            if (attribute.atk > 0)
                attribute.atk = (int)((double)attribute.atk / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.atkPer > 0)
                attribute.atkPer = (int)((double)attribute.atkPer / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.atkSp > 0)
                attribute.atkSp = (int)((double)attribute.atkSp / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.atkSpPer > 0)
                attribute.atkSpPer = (int)((double)attribute.atkSpPer / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.critChance > 0)
                attribute.critChance = (int)((double)attribute.critChance / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.critDamage > 0)
                attribute.critDamage = (int)((double)attribute.critDamage / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.def > 0)
                attribute.def = (int)((double)attribute.def / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.defPer > 0)
                attribute.defPer = (int)((double)attribute.defPer / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.defSp > 0)
                attribute.defSp = (int)((double)attribute.defSp / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.defSpPer > 0)
                attribute.defSpPer = (int)((double)attribute.defSpPer / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.demonSkill > 0)
                attribute.demonSkill = (int)((double)attribute.demonSkill / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.dragonSkill > 0)
                attribute.dragonSkill = (int)((double)attribute.dragonSkill / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.evade > 0)
                attribute.evade = (int)((double)attribute.evade / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.evilSkill > 0)
                attribute.evilSkill = (int)((double)attribute.evilSkill / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.fireSkill > 0)
                attribute.fireSkill = (int)((double)attribute.fireSkill / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.grassSkill > 0)
                attribute.grassSkill = (int)((double)attribute.grassSkill / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.hit > 0)
                attribute.hit = (int)((double)attribute.hit / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.hp > 0)
                attribute.hp = (int)((double)attribute.hp / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.hpPer > 0)
                attribute.hpPer = (int)((double)attribute.hpPer / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.spe > 0)
                attribute.spe = (int)((double)attribute.spe / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.spePer > 0)
                attribute.spePer = (int)((double)attribute.spePer / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.waterSkill > 0)
                attribute.waterSkill = (int)((double)attribute.waterSkill / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.iceSkill > 0)
                attribute.iceSkill = (int)((double)attribute.iceSkill / maxQ * (double)currentQ * (1f + levelAdd) * (1f + homeAdd));
        }

        /// <summary>
        /// Like parseFurnitureBaseAttribute, but Q is read in thousandths: each positive field is
        /// multiplied by Q*0.001 and by both bonus factors, then truncated. For example, atk 200
        /// with Q 500, levelAdd 0.5 and homeAdd 0 gives 200*0.5=100, then 150. Zero and negative
        /// fields are left unchanged.
        /// </summary>
        public static void parseFurnitureExtAttribute(EquipAttributeAdd attribute, int Q, double levelAdd, double homeAdd)
        {

            if (attribute.atk > 0) attribute.atk = (int)(attribute.atk * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.atkPer > 0) attribute.atkPer = (int)(attribute.atkPer * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.atkSp > 0) attribute.atkSp = (int)(attribute.atkSp * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.atkSpPer > 0) attribute.atkSpPer = (int)(attribute.atkSpPer * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.critChance > 0) attribute.critChance = (int)(attribute.critChance * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.critDamage > 0) attribute.critDamage = (int)(attribute.critDamage * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.def > 0) attribute.def = (int)(attribute.def * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.defPer > 0) attribute.defPer = (int)(attribute.defPer * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.defSp > 0) attribute.defSp = (int)(attribute.defSp * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.defSpPer > 0) attribute.defSpPer = (int)(attribute.defSpPer * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.demonSkill > 0) attribute.demonSkill = (int)(attribute.demonSkill * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.dragonSkill > 0) attribute.dragonSkill = (int)(attribute.dragonSkill * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.evade > 0) attribute.evade = (int)(attribute.evade * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.evilSkill > 0) attribute.evilSkill = (int)(attribute.evilSkill * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.fireSkill > 0) attribute.fireSkill = (int)(attribute.fireSkill * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.grassSkill > 0) attribute.grassSkill = (int)(attribute.grassSkill * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.hit > 0) attribute.hit = (int)(attribute.hit * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.hp > 0) attribute.hp = (int)(attribute.hp * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.hpPer > 0) attribute.hpPer = (int)(attribute.hpPer * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.spe > 0) attribute.spe = (int)(attribute.spe * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.spePer > 0) attribute.spePer = (int)(attribute.spePer * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.waterSkill > 0) attribute.waterSkill = (int)(attribute.waterSkill * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
            if (attribute.iceSkill > 0) attribute.iceSkill = (int)(attribute.iceSkill * Q * 0.001 * (1f + levelAdd) * (1f + homeAdd));
        }
        #endregion
        #region 功能开放
        /// <summary>
        /// Returns the row for id. On a miss it logs and returns the default value that TryGetValue
        /// left in data, so callers must handle that value.
        /// </summary>
        public static table_功能开放 GetTFunctionOpen(int id)
        {
            table_功能开放 data;
            if (TFunctionopenTbl.TryGetValue(id, out data)) return data;
            else
            {
                Log.Error("GetTFunctionOpen:no data for id:{0}", id);
                return data;
            }
        }
        #endregion

        #region 神兽捕获
        /// <summary>
        /// Linear scan of the 神兽捕获 list that returns the first row whose ElfID equals pmid, or the
        /// default when no row matches. When there are duplicate ElfIDs, the earliest row wins.
        /// </summary>
        public static table_神兽捕获 GetMythicalAnimalByPmid(int pmid)
        {
            return 神兽捕获.FirstOrDefault(e => e.ElfID == pmid);
        }
        #endregion

        #region 战斗地铁设置
        /// <summary>
        /// lv is 1-based and is mapped onto list index lv-1, so lv 1 reads element 0. A level below
        /// 1 or above the row count returns null without logging.
        /// </summary>
        public static table_战斗地铁设置 GetTBattleSubway(int lv)
        {
            if (lv < 1 || lv > 战斗地铁设置.Count) return null;
            return 战斗地铁设置[lv - 1];
        }
        #endregion

        #region 战斗地铁随机事件
        /// <summary>
        /// Weighted random pick over the rows by their wight field, using the same cumulative scan
        /// as GetTHuoZhuanPan.
        /// </summary>
        public static table_战斗地铁随机事件 GetTBattleSubwayRandClip(Random rand)
        {
            var tbl = 战斗地铁随机事件.ToArray();
            if (tbl == null || tbl.Length == 0)
            {
                Log.Error("GetItemFromTBattleSubwayRandClip:none item for loot");
                return null;
            }
            // For example, weights 3, 5 and 2 give sum 10. A num of 0 to 2 picks the first row, 3
            // to 7 the second and 8 to 9 the third.
            int sum = tbl.Sum(e => e.wight);
            // Random.Next excludes the upper bound, so num always falls below sum. When all
            // weights are zero, Next(0,0) returns 0, no row satisfies num<value, and control
            // reaches the error log below. A negative sum makes Next throw.
            int num = rand.Next(0, sum);
            int value = 0;
            for (int i = 0, iend = tbl.Length; i < iend; i++)
            {
                var item = tbl[i];
                value += item.wight;
                if (num < value)
                {
                    return item;
                }
            }
            Log.Error("GetItemFromTBattleSubwayRandClip:none,sum:{0},num:{1},value:{2}", sum, num, value);
            return null;
        }
        #endregion

        #region 关卡怪物能力
        /// <summary>
        /// Returns the monster list for a dungeon. On a miss it logs and returns the default that
        /// TryGetValue left, which is null for a List, so callers iterating the result must check
        /// for it.
        /// </summary>
        public static List<TDungeonsMonsters> GetTDungeonsMonsters(int dungeonId)
        {
            List<TDungeonsMonsters> tbl;
            if (TDungeonsMonstersTbl.TryGetValue(dungeonId, out tbl)) return tbl;
            else
            {
                Log.Error("GetTDungeonsMonsters:find no data for dungeon:{0}", dungeonId);
                return tbl;
            }
        }

        /// <summary>
        /// Extension that builds a new TDungeonsMonsters and assigns every listed column of the
        /// 怪物能力 row to the property of the same name. A column added to one type needs a matching
        /// line here or it stays at its default.
        /// </summary>
        public static TDungeonsMonsters ToTDungeonsMonsters(this table_怪物能力 data)
        {
            var monster = new TDungeonsMonsters()
            {
                AddAtkBase =  data.AddAtkBase,
                AddDefBase =  data.AddDefBase,
                AddDefSpBase =  data.AddDefSpBase,
                AddHpBase =  data.AddHpBase,
                AddAtkSpBase =  data.AddAtkSpBase,
                AddSpeBase =  data.AddSpeBase,
                AtkBase =  data.AtkBase,
                AtkIndiv =  data.AtkIndiv,
                AtkSpBase =  data.AtkSpBase,
                AtkSpIndiv =  data.AtkSpIndiv,
                bossScale =  data.bossScale,
                Buff1 =  data.Buff1,
                Buff1Parm =  data.Buff1Parm,
                Buff2 =  data.Buff2,
                Buff2Parm =  data.Buff2Parm,
                DefBase =  data.DefBase,
                DefIndiv =  data.DefIndiv,
                DefSpBase =  data.DefSpBase,
                DefSpIndiv =  data.DefSpIndiv,
                DungeonsID =  data.DungeonsID,
                ElfID =  data.ElfID,
                Grid =  data.Grid,
                HpBase =  data.HpBase,
                HpIndiv =  data.HpIndiv,
                HPFixation =      data.HPFixation,
                Level =      data.Level,
                LoveExp =      data.LoveExp,
                LoveLevel =      data.LoveLevel,
                Skill =      data.Skill,
                SpeBase =      data.SpeBase,
                SpeIndiv =      data.SpeIndiv,
                star =      data.star,
            };
            return monster;
        }
        #endregion

        #region 关卡
        /// <summary>
        /// Same lookup pattern as GetTDungeonsMonsters: it logs on a missing dungeonId and returns
        /// the default that TryGetValue left.
        /// </summary>
        public static TDungeon GetTDungeon(int dungeonId)
        {
            TDungeon tbl;
            if (TDungeonTbl.TryGetValue(dungeonId, out tbl)) return tbl;
            else
            {
                Log.Error("GetTDungeon:find no data for dungeon:{0}", dungeonId);
                return tbl;
            }
        }

        /// <summary>
        /// Extension that maps a 关卡信息 row onto a new TDungeon by copying each named field one to
        /// one.
        /// </summary>
        public static TDungeon ToTDungeon(this table_关卡信息 data)
        {
            var dungeon = new TDungeon()
            {
            bg = data.bg,
            boss = data.boss,
            Exp = data.Exp,
            expElf = data.expElf,
            expLead = data.expLead,
            fights = data.fights,
            Formation = data.Formation,
            Gold = data.Gold,
            goldGet = data.goldGet,
            id = data.id,
            MaxExp = data.MaxExp,
            MaxGold = data.MaxGold,
            name = data.name,
            playExp = data.playExp,
            Reward = data.Reward,
            };
            return dungeon;
        }
        #endregion

        #region 活动表
        /// <summary>
        /// Runs the Parse method of each event table in a fixed order. The dictionaries or lists
        /// they return are not kept here, so what this step gives other code is each row's Parse
        /// being run. A ToDictionary inside any Parse method throws on a duplicate key, which stops
        /// the remaining tables from being parsed.
        /// </summary>
        private static void ParseEventTable()
        {
            //七日登陆
            ParseTHuoSevenLgTbl(七日登陆);
            //等级活动2表
            ParseTLvActivity2Tbl(等级活动2);
            //转盘活动
            ParseTHuoZhuanPanTbl(转盘活动);
            //活动战斗
            ParseTHuoZhandouTbl(活动战斗);
            //累计充值活动
            ParseTHuoRechargeSumTbl(累计充值活动);
            //钻石消费
            ParseTDiamondConTbl(钻石消费);
            //闪光精灵
            ParseTFlashElfTbl(闪光精灵);
            //超值优惠礼包
            ParseTPremiumPacksTbl(超值优惠礼包);
            //超级精灵
            ParseTHuoSuperElfTbl(超级精灵);
            //累冲精灵
            ParseTRechargeElfinTbl(累冲精灵);
            //预约礼包
            ParseTAppointmentGiftTbl(预约礼包);
            //元旦精灵
            ParseTChristmasEveTbl(元旦精灵);
            //一元礼包
            ParseTHuoOneRMBTbl(一元礼包);
            //首充礼包
            ParseTHuoRechargeFirstTbl(首充礼包);
            //月月领取
            ParseTHuoYueTbl();
            //重生进化
            ParseTHuoZhongShengTbl();
            //成长计划
            ParseTHuoChengZhangTbl(成长计划);
            //神兽降临
            ParseTHuoRedElfTbl(神兽降临);
            //每日消费
            ParseTDailyConTbl(每日消费);
            //每日充值
            ParseTDailyRechargeTbl(每日充值);
            //等级活动
            ParseTLvActivityTbl(等级活动);
            //充值49元
            ParseTRecharge49Tbl(充值49元);
            //财神兔
            ParseTMammonRabbitTbl(财神兔);
            //集字活动
            ParseTHuoCollentTbl(集字活动);
            //十连福利
            ParseTDecenniumTbl(十连福利);
            //登录有礼
            ParseTHuoPolitTbl(登录有礼);
            //砸金蛋表
            ParseTGoldenEggsTbl();
            //三日钻石活动表
            ParseTDaysDiamondTbl();
            //首充团购表
            ParseTFirstGrouponTbl(首充团购);
            //开服竞赛
            ParseTOpenCompetitionTbl(开服竞赛);
            //中秋集蛋活动
            ParseTHappyMidAutumnTbl( 中秋集字);
            //月饼活动
            ParseTMoonCakeTbl(月饼活动);
            //圆圆月饼
            ParseTYuanyuanTbl(圆圆月饼);
            //消费大血拼
            ParseTHuoConsumptionTbl(消费大血拼);
            //至尊首充表
            ParseTPrimeRechargeTbl(至尊首充);
            //天天充值活动表
            ParseTEverydayRechargeTbl(天天充值);
            //开服大比拼
            ParseTBigCompeteTbl(开服大比拼);
            //每日送礼表
            ParseTDailyGiftsTbl(每日送礼);
            //幸运转盘表
            ParseTLuckZhuanPanTbl(幸运转盘);
            //元旦任务表
            ParseTYuandanRewardTbl( 元旦任务);
            //七日任务表
            ParseTSevendaysRewardTbl(七日任务);
        }

        /// <summary>
        /// Validates each event table, logging the first bad reward in a table. The bool results
        /// are not combined. Several tables are parsed again here to get the dictionaries their
        /// Check methods take, so those rows have Parse run a second time. Calls that index [0]
        /// pass only the first row and throw if that list is empty.
        /// </summary>
        private static void CheckEventTable()
        {
            //七日登陆
            CheckTHuoSevenLgTbl(七日登陆);
            //等级活动2表
            CheckTLvActivity2Tbl(等级活动2);
            //转盘活动
            CheckTHuoZhuanPanTbl(转盘活动);
            //活动战斗
            CheckTHuoZhandouTbl(活动战斗);
            //累计充值活动
            CheckTHuoRechargeSumTbl(累计充值活动);
            //钻石消费
            Dictionary<int, THuoReach> tHuoReachs = ParseTDiamondConTbl(钻石消费);
            CheckTDiamondConTbl(tHuoReachs);
            //闪光精灵
            tHuoReachs = ParseTFlashElfTbl(闪光精灵);
            CheckTFlashElfTbl(tHuoReachs);
            //超值优惠礼包
            Dictionary<int, THuoPacks> tHuoPacks = ParseTPremiumPacksTbl(超值优惠礼包);
            CheckTPremiumPacksTbl(tHuoPacks);
            //超级精灵
            CheckTHuoSuperElfTbl(超级精灵[0]);
            //累冲精灵
            CheckTRechargeElfinTbl(累冲精灵);
            //预约礼包
            CheckTAppointmentGiftTbl(预约礼包[0]);
            //元旦精灵
            CheckTChristmasEveTbl(元旦精灵[0]);
            //一元礼包
            CheckTHuoOneRMBTbl(一元礼包[0]);
            //首充礼包
            CheckTHuoRechargeFirstTbl(首充礼包[0]);
            //月月领取
            CheckTHuoYueTbl();
            //重生进化
            CheckTHuoZhongShengTbl();
            //成长计划
            CheckTHuoChengZhangTbl(成长计划);
            //神兽降临
            CheckTHuoRedElfTbl(神兽降临[0]);
            //每日消费
            CheckTDailyConTbl(每日消费);
            //每日充值
            CheckTDailyRechargeTbl(每日充值);
            //等级活动
            tHuoReachs = ParseTLvActivityTbl(等级活动);
            CheckTLvActivityTbl(tHuoReachs);
            //充值49元
            tHuoReachs = ParseTRecharge49Tbl(充值49元);
            CheckTRecharge49Tbl(tHuoReachs);
            //财神兔
            CheckTMammonRabbitTbl();
            //集字活动
            CheckTHuoCollentTbl(集字活动);
            //十连福利
            tHuoReachs = ParseTDecenniumTbl(十连福利);
            CheckTDecenniumTbl(tHuoReachs);
            //登录有礼
            CheckTHuoPolitTbl(登录有礼);
            //砸金蛋表
            CheckTGoldenEggsTbl();
            //三日钻石活动表
            CheckTDaysDiamondTbl();
            //首充团购表
            CheckTFirstGrouponTbl(首充团购);
            //开服竞赛
            CheckTOpenCompetitionTbl(开服竞赛);
            //中秋集蛋活动
            CheckTHappyMidAutumnTbl(中秋集字);
            //月饼活动
            CheckTMoonCakeTbl(月饼活动);
            //圆圆月饼
            CheckTYuanyuanTbl(圆圆月饼);
            //消费大血拼
            CheckTHuoConsumptionTbl(消费大血拼);
            //至尊首充表
            CheckTPrimeRechargeTbl(至尊首充);
            //天天充值活动表
            CheckTEverydayRechargeTbl(天天充值);
            //开服大比拼
            CheckTBigCompeteTbl(开服大比拼);
            //每日送礼表
            CheckTDailyGiftsTbl(每日送礼);
            //幸运转盘表
            CheckTLuckZhuanPanTbl(幸运转盘);
            //元旦任务表
            CheckTYuandanRewardTbl(元旦任务);
            //七日任务表
            CheckTSevendaysRewardTbl(七日任务);
        }

        /// <summary>
        /// Returns true as soon as any item's type fails InvalidResource and false for an empty
        /// list. A null list throws.
        /// </summary>
        static bool InvalidResources(List<Item> items)
        {
            for (int i = 0, iend = items.Count; i < iend; i++)
            {
                if (InvalidResource(items[i].type))
                    return true;
            }
            return false;
        }

        #region 七日登陆
        /// <summary>
        /// Stores the table for sid, replacing any table already stored for that sid.
        /// </summary>
        public static void SetTHuoSevenLgTbl(int sid, Dictionary<int, table_七日登陆> tHuoSevenLgTbl)
        {
            THuoSevenLgTbls[sid] = tHuoSevenLgTbl;
        }

        /// <summary>
        /// Runs Parse on every row and then keys the rows by id. A duplicate id makes ToDictionary
        /// throw an ArgumentException.
        /// </summary>
        public static Dictionary<int, table_七日登陆> ParseTHuoSevenLgTbl(List<table_七日登陆> tbl)
        {
            foreach (var item in tbl)
            {
                item.Parse();
            }
            var data = tbl.ToDictionary(e => e.id);
            return data;
        }

        /// <summary>
        /// Reads each row's parsedGetItem, so the rows must have been through Parse. It stops at
        /// the first invalid item type, logs that type and the row id, and returns false. An empty
        /// table returns true.
        /// </summary>
        public static bool CheckTHuoSevenLgTbl(List<table_七日登陆> tbl)
        {
            foreach (var item in tbl)
            {
                List<Item> items = item.parsedGetItem;
                for (int i = 0, iend = items.Count; i < iend; i++)
                {
                    if (InvalidResource(items[i].type))
                    {
                        Log.Error("七日登陆表:未知的送道具:{0},id:{1}", items[i].type, item.id);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Two-level lookup: first the table stored for sid by SetTHuoSevenLgTbl, then the row by
        /// id. A missing sid logs and returns null. A missing id logs and returns the default that
        /// TryGetValue left.
        /// </summary>
        public static table_七日登陆 GetTHuoSevenLg(int sid, int id)
        {
            Dictionary<int, table_七日登陆> tbl;
            if (!THuoSevenLgTbls.TryGetValue(sid, out tbl))
            {
                Log.Error("find no THuoSevenLgTbl for sid:{0}", sid);
                return null;
            }
            table_七日登陆 data;
            if (tbl.TryGetValue(id, out data)) return data;
            else
            {
                Log.Error("GetTHuoSevenLg:no data for:{0}", id);
                return data;
            }
        }
        #endregion

        #region 等级活动2
        /// <summary>
        /// Stores the table for sid, overwriting any earlier one.
        /// </summary>
        public static void SetTLvActivity2Tbl(int sid, Dictionary<int, table_等级活动2> tLvActivity2Tbl)
        {
            TLvActivity2Tbls[sid] = tLvActivity2Tbl;
        }

        /// <summary>
        /// Same pattern as ParseTHuoSevenLgTbl, but keyed by ID, so a duplicate ID throws.
        /// </summary>
        public static Dictionary<int, table_等级活动2> ParseTLvActivity2Tbl(List<table_等级活动2> tbl)
        {
            foreach (var item in tbl)
            {
                item.Parse();
            }
            var data = tbl.ToDictionary(e => e.ID);
            return data;
        }

        /// <summary>
        /// Checks each row's parsedItem list, stopping at the first invalid type with a log and
        /// false.
        /// </summary>
        public static bool CheckTLvActivity2Tbl(List<table_等级活动2> tbl)
        {
            foreach (var item in tbl)
            {
                List<Item> items = item.parsedItem;
                for (int i = 0, iend = items.Count; i < iend; i++)
                {
                    if (InvalidResource(items[i].type))
                    {
                        Log.Error("等级活动2:未知的送道具:{0},id:{1}", items[i].type, item.ID);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up by sid and then by id. A missing sid returns null, and a missing id returns the
        /// default that TryGetValue left. Both cases are logged.
        /// </summary>
        public static table_等级活动2 GetTLvActivity2Tbl(int sid, int id)
        {
            Dictionary<int, table_等级活动2> tbl;
            if (!TLvActivity2Tbls.TryGetValue(sid, out tbl))
            {
                Log.Error("find no tLvActivity2Tbl for sid:{0}", sid);
                return null;
            }
            table_等级活动2 data;
            if (tbl.TryGetValue(id, out data)) return data;
            else
            {
                Log.Error("GetLvActivity2Tbl:no data for:{0}", id);
                return data;
            }
        }
        #endregion

        #region 转盘活动
        /// <summary>
        /// Keeps the whole list for sid rather than a dictionary, because GetTHuoZhuanPan picks
        /// from it by weight.
        /// </summary>
        public static void SetThuoZhuanPanTbl(int sid, List<table_转盘活动> tbl)
        {
            THuoZhuanPanTbls[sid] = tbl;
        }

        public static List<table_转盘活动> ParseTHuoZhuanPanTbl(List<table_转盘活动> tbl)
        {
            foreach (var item in tbl)
            {
                item.Parse();
            }
            // ToDictionary throws on a duplicate id. The catch logs the message and stack trace,
            // so this table's duplicates do not stop parsing of the tables after it. The list is
            // returned in its original order.
            try
            {
                var data = tbl.ToDictionary(e => e.id);
            }
            catch (Exception e)
            {
                Log.Error("转盘活动表:\n{0}\n{1}", e.Message, e.StackTrace);
            }
            return tbl;
        }

        /// <summary>
        /// parsedItems here is a single item, not a list. Rows where it is null are skipped, and
        /// the first invalid type is logged and returns false.
        /// </summary>
        public static bool CheckTHuoZhuanPanTbl(List<table_转盘活动> tbl)
        {
            foreach (var item in tbl)
            {
                if (item.parsedItems != null && InvalidResource(item.parsedItems.type))
                {
                    Log.Error("转盘活动表:未知的送道具ID:{0},id:{1}", item.parsedItems.type, item.id);
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region 七日竞赛
        /// <summary>
        /// Stores the table for sid, overwriting any earlier one.
        /// </summary>
        public static void SetSevenDayCompetitionTbl(int sid, Dictionary<int, table_七日竞赛> tSevenDayCompetitionTbl)
        {
            tSevenDayCompetitionTbls[sid] = tSevenDayCompetitionTbl;
        }

        /// <summary>
        /// Keys the rows by date, so two rows with the same date make ToDictionary throw.
        /// </summary>
        public static Dictionary<int, table_七日竞赛> ParseSevenDayCompetitionTbl(List<table_七日竞赛> tbl)
        {
            foreach (var item in tbl)
            {
                item.Parse();
            }
            var data = tbl.ToDictionary(e => e.date);
            return data;
        }

        public static bool CheckSevenDayCompetitionTbl(List<table_七日竞赛> tbl)
        {
            foreach (var item in tbl)
            {
                // Copies the four reward lists into one new list so that a single loop checks them
                // all. AddRange on the copy leaves parsedItems1 unchanged, but any of the four
                // being null throws. The log below reports the row's date in place of an id.
                List<Item> items = new List<Item>(item.parsedItems1);
                items.AddRange(item.parsedItems2);
                items.AddRange(item.parsedItems3);
                items.AddRange(item.parsedItems4);
                for (int i = 0, iend = items.Count; i < iend; i++)
                {
                    if (InvalidResource(items[i].type))
                    {
                        Log.Error("七日竞赛:未知的送道具:{0},id:{1}", items[i].type, item.date);
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion
        #region 转盘活动某期
        /// <summary>
        /// Weighted random pick from the list stored for sid, using the weight field with the same
        /// cumulative scan as GetTBattleSubwayRandClip. An unknown sid logs and returns null. An
        /// empty list or all-zero weights leaves sum at 0, so no row is chosen and the method logs
        /// and returns null.
        /// </summary>
        public static table_转盘活动 GetTHuoZhuanPan(int sid, Random rand)
        {
            List<table_转盘活动> tbl;
            if (!THuoZhuanPanTbls.TryGetValue(sid, out tbl))
            {
                Log.Error("find no THuoZhuanPanTbl for sid:{0}", sid);
                return null;
            }

            var tbl2 = tbl.ToArray();
            int sum = tbl2.Sum(e => e.weight);
            int num = rand.Next(0, sum);
            int value = 0;
            for (int i = 0, iend = tbl2.Length; i < iend; i++)
            {
                var item = tbl2[i];
                value += item.weight;
                if (num < value)
                {
                    return item;
                }
            }
            Log.Error("GetTHuoZhuanPan:by rand,sum:{0},num:{1},value:{2}", sum, num, value);
            return null;
        }

        #endregion
        #region 活动战斗表
        /// <summary>
        /// Stores the battle table for sid, replacing any table already stored for that sid.
        /// </summary>
        public static void SetThuoZhandouTbl(int sid, Dictionary<int, table_活动战斗> tbl)
        {
            THuoZhandouTbls[sid] = tbl;
        }
        #endregion
        #endregion
    }
}
