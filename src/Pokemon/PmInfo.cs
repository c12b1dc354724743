/*
 * Builds the final battle stats of one pet record and keeps its display copy in sync. Update
 * copies every field of Data into Info and reloads the Type, NatureAdd and LoveAdd table rows, and
 * BattlePmData calls it first so those rows match the current Data. BattlePmData then derives base
 * stats from level, quality, IVs, effort values, nature and talents, blends toward the next form
 * by stage and scales by the advance row. It applies bonuses from many sources in two passes
 * before clamping and truncating. The other methods change level, intimacy and effort values in
 * Data in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Pokemon
{
	/// <summary>
	/// Wraps a PetData record together with its PmInfoData display copy and the table rows looked
	/// up for it.
	/// </summary>
	public class PmInfo
	{
		/// <summary>
		/// Source record: level, stats, equipment ids and unlock flags are read from here, and
		/// Upgrade, AddLoveExp and AddEffort write to it.
		/// </summary>
		public PetData Data;
		/// <summary>
		/// Display copy that Update fills from Data; BattlePmData reads its newEquip slots.
		/// </summary>
		public PmInfoData Info;
		/// <summary>
		/// Species row for Data.type, reloaded by Update; BattlePmData reads base stats, quality,
		/// talent group and next form from it.
		/// </summary>
		public table_宝可梦 Type
		{
			get;
			set;
		}
		/// <summary>
		/// Nature row, only refreshed when Data.nature is above zero, so a zero nature keeps
		/// whatever row was loaded before.
		/// </summary>
		public table_宝可梦性格 NatureAdd
		{
			get;
			set;
		}
		/// <summary>
		/// Intimacy-level row; BattlePmData takes crit chance, hit and evade from it directly.
		/// </summary>
		public table_宝可梦亲密度 LoveAdd
		{
			get;
			set;
		}
		public int ID
		{
			get
			{
				return this.Data.id;
			}
		}
		/// <summary>
		/// Last result of the instance CalcuBattleCount, kept until that method runs again.
		/// </summary>
		public int battleCount = 0;
		/// <summary>
		/// Builds the full battle stats with the given context, scores them with the static
		/// overload and caches the score in battleCount.
		/// </summary>
		public int CalcuBattleCount(int formation, int grid, List<int> roles, List<int> titles, List<int> badges, int vipLevel, TeamConfig teamConfig, EquipAttributeAdd homeAttribute, GuildScience science, List<ArtifactInfoData> artifacts, int honorLevel)
		{
			PmData bp = this.BattlePmData(formation, grid, roles, titles, badges, vipLevel, teamConfig, homeAttribute, science, artifacts, honorLevel);
			this.battleCount = PmInfo.CalcuBattleCount(bp);
			return this.battleCount;
		}
		/// <summary>
		/// Scores a stat block: four times the five non-HP stats, plus crit, hit and evade terms
		/// weighted by the average of atk and spAtk, plus evade times HP, plus HP. Example: atk
		/// 100, spAtk 80, def 60, spDef 60, speed 50, hp 1000, cri 0.1, hit 0.05, evade 0.02 gives
		/// 1400 + 13.5 + 20 + 4.5 + 1000 = 2438. A null block scores 0.
		/// </summary>
		public static int CalcuBattleCount(PmData r)
		{
			int result = 0;
			if (r != null)
			{
				result = (int)((double)(r.atk + r.spAtk + r.def + r.spDef + r.speed) * 4.0 + (double)((r.atk + r.spAtk) / 2) * r.cri * 1.5 + r.evade * r.hp + (double)((r.atk + r.spAtk) / 2) * r.hit + r.hp);
			}
			return result;
		}
		/// <summary>
		/// HP formula: level × grade × (80 + 1.2·species + 0.6·iv + 0.2·base) + 100, truncated.
		/// Example: level 10, grade 1, species 50, iv 20, base 10 gives 10 × 154 + 100 = 1640.
		/// </summary>
		private int CountHpStats(double grade, double species = 0.0, double iv = 0.0, double @base = 0.0, double level = 0.0)
		{
			return (int)(level * grade * (80.0 + species * 1.2 + iv * 0.6 + @base * 0.2) + 100.0);
		}
		/// <summary>
		/// Alternative stat formula driven by the tuning values in GameTables.Constant: a weighted
		/// sum of species, iv and base scaled by level, plus a fixed add, then nature, the overall
		/// factor and grade.
		/// </summary>
		private int CountOtherStats(double grade, double species = 0.0, double iv = 0.0, double @base = 0.0, int level = 0, double nature = 1.0)
		{
			return (int)((GameTables.Constant.numStatsOtherAll * ((species * GameTables.Constant.numStatsRace + iv * GameTables.Constant.numStatsiv + @base * GameTables.Constant.numStatseffort) * (double)level / GameTables.Constant.numStatsLV + GameTables.Constant.numStatsOtherInitAdd) * nature) * grade);
		}
		/// <summary>
		/// Same core as the HP formula, then × 0.4 × nature. With the HP example above and nature
		/// 1.1: 1640 × 0.44 = 721.6, truncated to 721.
		/// </summary>
		private int CountAtkStats(double grade, double species = 0.0, double iv = 0.0, double @base = 0.0, int level = 0, double nature = 1.0)
		{
			return (int)(((double)level * grade * (80.0 + species * 1.2 + iv * 0.6 + @base * 0.2) + 100.0) * 0.4 * nature);
		}
		/// <summary>
		/// Same as CountAtkStats except that level is taken as a double.
		/// </summary>
		private int CountDefStats(double grade, double species = 0.0, double iv = 0.0, double @base = 0.0, double level = 0.0, double nature = 1.0)
		{
			return (int)((level * grade * (80.0 + species * 1.2 + iv * 0.6 + @base * 0.2) + 100.0) * 0.4 * nature);
		}
		/// <summary>
		/// The result depends only on species, iv, base, level and nature: (level × (0.12·species +
		/// 0.06·iv + 0.02·base) + species) × nature. Example: level 10, species 50, iv 20, base 10
		/// gives 74 + 50 = 124 before nature.
		/// </summary>
		private int CountSpeedStats(double grade, double species = 0.0, double iv = 0.0, double @base = 0.0, double level = 0.0, double nature = 1.0)
		{
			return (int)((level * (species * 0.12 + iv * 0.06 + @base * 0.02) + species) * nature);
		}
		/// <summary>
		/// Adds every bonus field of an effect row onto the accumulator, so applying several rows
		/// sums them field by field.
		/// </summary>
		public static void ParseEquipAttribute(EquipAttributeAdd attribute, table_所有装备效果引用表 data)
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
			attribute.damageDownPer += data.damageDownPer;
			attribute.damageUpPer += data.damageUpPer;
			attribute.flightSkill += data.flightSkill;
			attribute.insectSkill += data.insectSkill;
			attribute.electricSkill += data.electricSkill;
			attribute.rockSkill += data.rockSkill;
			attribute.generalSkill += data.generalSkill;
			attribute.ghostSkill += data.ghostSkill;
			attribute.grappleSkill += data.grappleSkill;
			attribute.steelSkill += data.steelSkill;
			attribute.superSkill += data.superSkill;
			attribute.poisonSkill += data.poisonSkill;
		}
		public PmData BattlePmData(int formation, int grid, List<int> roles, List<int> titles, List<int> badges, int vipLevel, TeamConfig teamConfig, EquipAttributeAdd homeAttribute, GuildScience guildScience, List<ArtifactInfoData> artifacts, int honorLevel)
		{
			// Refresh first, so Type, NatureAdd and LoveAdd match the current Data before they are
			// read.
			this.Update(null);
			table_宝可梦 pm = this.Type;
			PetData pmData = this.Data;
			PokemonStats pmIv = pmData.iv;
			PokemonStats pmEffort = pmData.effort;
			int pmLv = pmData.lv;
			int pmStar = pmData.star;
			int pmStage = pmData.stage;
			table_宝可梦品阶相关 pmQuality = GameTables.GetElfQualityClassData(pm.quality);
			// Quality shifts the level used in the stat formulas only; returnPm.lv later keeps the
			// raw level.
			pmLv += pmQuality.lvDeviation;
			// Nature multipliers start at 1.0 and get the row's deltas added, e.g. atk +0.1
			// becomes 1.1. HP stays at 1.0 and is never passed to the HP formula.
			PokemonStatsAdd pmNature = new PokemonStatsAdd
			{
				hp = 1.0,
				atk = 1.0,
				def = 1.0,
				spAtk = 1.0,
				spDef = 1.0,
				speed = 1.0
			};
			table_宝可梦性格 pokemonNature = this.NatureAdd;
			if (pokemonNature != null)
			{
				pmNature.atk += pokemonNature.atk;
				pmNature.def += pokemonNature.def;
				pmNature.spAtk += pokemonNature.atkSp;
				pmNature.spDef += pokemonNature.defSp;
				pmNature.speed += pokemonNature.spe;
			}
			table_宝可梦亲密度 pmLoveLevel = this.LoveAdd;
			List<bool> mUnlock = this.Data.isUnlock;
			int pmTalentGroupId = this.Type.talentGroupId;
			double alladd = 0.0;
			double counterDamageAddStar = 0.0;
			int talentM = -1;
			// Each index of the unlock list is counted whether its flag is true or false. Each
			// talent's alladd raises every base species stat, and counterDamageAddStar sums into
			// the counter value.
			for (int i = 0; i < mUnlock.Count; i++)
			{
				table_精灵天赋 talent = GameTables.GetTElfTalent(pmTalentGroupId, i, ref talentM);
				// talentM is filled by the lookup. When an index has no talent and talentM is
				// positive, the shared unlock list is cut to talentM entries in place and the loop
				// stops.
				if (talent == null && talentM > 0)
				{
					EasyGame.Log.Error("宝可梦的天赋解锁数超过最大数量!");
					mUnlock.RemoveRange(talentM, mUnlock.Count - talentM);
					break;
				}
				alladd += talent.alladd;
				counterDamageAddStar += talent.counterDamageAddStar;
			}
			PmData returnPm = new PmData();
			returnPm.id = pmData.id;
			returnPm.type = pmData.type;
			// Base stats use the quality's abilityUp as grade. Every species value gets the talent
			// total alladd added.
			returnPm.hp = (double)this.CountHpStats(pmQuality.abilityUp, pm.hp + alladd, (double)pmIv.hp, (double)pmEffort.hp, (double)pmLv);
			returnPm.atk = (double)this.CountAtkStats(pmQuality.abilityUp, pm.atk + alladd, (double)pmIv.atk, (double)pmEffort.atk, pmLv, pmNature.atk);
			returnPm.def = (double)this.CountDefStats(pmQuality.abilityUp, pm.def + alladd, (double)pmIv.def, (double)pmEffort.def, (double)pmLv, pmNature.def);
			returnPm.spAtk = (double)this.CountAtkStats(pmQuality.abilityUp, pm.atkSp + alladd, (double)pmIv.spAtk, (double)pmEffort.spAtk, pmLv, pmNature.spAtk);
			returnPm.spDef = (double)this.CountDefStats(pmQuality.abilityUp, pm.defSp + alladd, (double)pmIv.spDef, (double)pmEffort.spDef, (double)pmLv, pmNature.spDef);
			returnPm.speed = (double)this.CountSpeedStats(pmQuality.abilityUp, pm.spe + alladd, (double)pmIv.speed, (double)pmEffort.speed, (double)pmLv, pmNature.speed);
			returnPm.sp = 100;
			returnPm.counter = counterDamageAddStar;
			returnPm.cri = (double)pmLoveLevel.critChance;
			returnPm.hit = (double)pmLoveLevel.hit;
			returnPm.evade = (double)pmLoveLevel.evade;
			returnPm.formation = formation;
			returnPm.grid = grid;
			returnPm.lv = pmData.lv;
			returnPm.ability = pm.ability;
			returnPm.type2 = pm.attribute2;
			returnPm.star = pmStar;
			returnPm.stage = pmStage;
			// With a nonzero stage and a next form, the stats are moved part of the way toward the
			// next form's stats, which are computed with that form's quality grade and level
			// offset.
			if (returnPm.stage != 0 && pm.upElf != 0)
			{
				table_宝可梦 nextPokemonData = GameTables.GetPmClassData(pm.upElf);
				if (nextPokemonData != null)
				{
					table_宝可梦进阶 pmQualityUp = Enumerable.FirstOrDefault<table_宝可梦进阶>(GameTables.宝可梦进阶, (table_宝可梦进阶 e) => e.quality == nextPokemonData.quality);
					if (pmQualityUp != null)
					{
						// Fraction of the gap to close: stage / (QualityMax + 1), capped at 1.
						// Example: stage 2 with QualityMax 3 gives 0.5.
						double delta = Math.Min((double)returnPm.stage * 1.0 / (double)(pmQualityUp.QualityMax + 1), 1.0);
						table_宝可梦品阶相关 nextPmQuality = Enumerable.FirstOrDefault<table_宝可梦品阶相关>(GameTables.宝可梦品阶相关, (table_宝可梦品阶相关 e) => e.level == nextPokemonData.quality);
						int nlv = pmData.lv + nextPmQuality.lvDeviation;
						int nHp = this.CountHpStats(nextPmQuality.abilityUp, nextPokemonData.hp + alladd, (double)pmIv.hp, (double)pmEffort.hp, (double)nlv);
						int nAtk = this.CountAtkStats(nextPmQuality.abilityUp, nextPokemonData.atk + alladd, (double)pmIv.atk, (double)pmEffort.atk, nlv, pmNature.atk);
						int nDef = this.CountDefStats(nextPmQuality.abilityUp, nextPokemonData.def + alladd, (double)pmIv.def, (double)pmEffort.def, (double)nlv, pmNature.def);
						int nSpAtk = this.CountAtkStats(nextPmQuality.abilityUp, nextPokemonData.atkSp + alladd, (double)pmIv.spAtk, (double)pmEffort.spAtk, nlv, pmNature.spAtk);
						int nSpDef = this.CountDefStats(nextPmQuality.abilityUp, nextPokemonData.defSp + alladd, (double)pmIv.spDef, (double)pmEffort.spDef, (double)nlv, pmNature.spDef);
						int nSpeed = this.CountSpeedStats(nextPmQuality.abilityUp, nextPokemonData.spe + alladd, (double)pmIv.speed, (double)pmEffort.speed, (double)nlv, pmNature.speed);
						// Moves each stat by delta of the gap to the truncated current value.
						// Example: hp 1640, nHp 2000 and delta 0.5 give 1820.
						returnPm.hp += (double)(nHp - (int)returnPm.hp) * delta;
						returnPm.atk += (double)(nAtk - (int)returnPm.atk) * delta;
						returnPm.def += (double)(nDef - (int)returnPm.def) * delta;
						returnPm.spAtk += (double)(nSpAtk - (int)returnPm.spAtk) * delta;
						returnPm.spDef += (double)(nSpDef - (int)returnPm.spDef) * delta;
						returnPm.speed += (double)(nSpeed - (int)returnPm.speed) * delta;
					}
				}
			}
			// An advance row with a positive abliUp scales all six stats by 1 + abliUp, before any
			// flat or percent bonuses.
			if (pmData.advance > 0)
			{
				table_宝可梦超进化加成 evoleUpData = GameTables.GetTREvoleUp(pmData.advance);
				if (evoleUpData != null && evoleUpData.abliUp > 0.0)
				{
					double addRate = 1.0 + evoleUpData.abliUp;
					returnPm.hp *= addRate;
					returnPm.atk *= addRate;
					returnPm.def *= addRate;
					returnPm.spAtk *= addRate;
					returnPm.spDef *= addRate;
					returnPm.speed *= addRate;
				}
			}
			// First accumulator. It starts from a clone of homeAttribute when one is given and
			// collects home, artifact, star, gift, team gear, wing, ornament, honor, carried-item,
			// suit and badge bonuses.
			EquipAttributeAdd helpAttribute = new EquipAttributeAdd();
			// The record's own equip aggregate. Most effects below are also parsed straight into
			// it, but the home and artifact bonuses are not.
			EquipAttributeAdd otherAttribute = returnPm.equip;
			if (homeAttribute != null)
			{
				helpAttribute = homeAttribute.Clone();
			}
			// Artifact bonuses come from the current star row, the current level row, each
			// positive extra effect id, and the etrEffect of every star row from 0 through the
			// artifact's star. Star 2 therefore reads rows 0, 1 and 2.
			if (pmData.artifact > 0 && artifacts != null)
			{
				ArtifactInfoData artifact = Enumerable.FirstOrDefault<ArtifactInfoData>(artifacts, (ArtifactInfoData a) => a.id == pmData.artifact);
				if (artifact != null)
				{
					returnPm.superEquipInfo = artifact;
					EquipAttributeAdd artifactAttribute = new EquipAttributeAdd();
					table_神器升星相关 starUp = GameTables.GetTEArtifactStarLvByStar(artifact.star);
					if (starUp != null)
					{
						table_所有装备效果引用表 effectAdd = GameTables.GetTEffect(starUp.effectId);
						if (effectAdd != null)
						{
							PmInfo.ParseEquipAttribute(artifactAttribute, effectAdd);
						}
					}
					table_神器强化相关 lvUp = GameTables.GetTEArtifactUpLvByLv(artifact.level);
					if (lvUp != null)
					{
						table_所有装备效果引用表 effectAdd2 = GameTables.GetTEffect(lvUp.effectId);
						if (effectAdd2 != null)
						{
							PmInfo.ParseEquipAttribute(artifactAttribute, effectAdd2);
						}
					}
					if (artifact.exts.Count != 0)
					{
						for (int _i = 0; _i < artifact.exts.Count; _i++)
						{
							if (artifact.exts[_i] > 0)
							{
								table_所有装备效果引用表 effect = GameTables.GetTEffect(artifact.exts[_i]);
								if (effect != null)
								{
									PmInfo.ParseEquipAttribute(artifactAttribute, effect);
								}
							}
						}
					}
					for (int _i = 0; _i < artifact.star + 1; _i++)
					{
						table_神器升星相关 up = GameTables.GetTEArtifactStarLvByStar(_i);
						if (up != null && up.etrEffect > 0)
						{
							table_所有装备效果引用表 addGrade = GameTables.GetTEffect(up.etrEffect);
							if (addGrade != null)
							{
								PmInfo.ParseEquipAttribute(artifactAttribute, addGrade);
							}
						}
					}
					artifactAttribute.Add(ref helpAttribute);
				}
			}
			int _star = returnPm.star;
			// A per-star value from the species row is added as a percent bonus to all six stats,
			// indexed by the current star.
			List<double> parsedAbliUp = pm.parsedAbliUp;
			if (parsedAbliUp != null)
			{
				double up2 = parsedAbliUp[_star];
				helpAttribute.hpPer += up2;
				helpAttribute.atkPer += up2;
				helpAttribute.defPer += up2;
				helpAttribute.atkSpPer += up2;
				helpAttribute.defSpPer += up2;
				helpAttribute.spePer += up2;
			}
			// Each gift equipment effect id found in the effect table is applied.
			if (pmData.giftEquip.Count != 0)
			{
				for (int _i = 0; _i < pmData.giftEquip.Count; _i++)
				{
					table_所有装备效果引用表 egpAdd = GameTables.GetTEffect(pmData.giftEquip[_i]);
					if (egpAdd != null)
					{
						EquipAttributeAdd eGpd = new EquipAttributeAdd();
						GameTables.parseEquipAttribute(eGpd, egpAdd);
						GameTables.parseEquipAttribute(otherAttribute, egpAdd);
						eGpd.Add(ref helpAttribute);
					}
				}
			}
			// Carried-item slots come from Info, so they reflect the last Update that was passed a
			// list; slots may be null.
			NewEquipInfo[] newEquip = this.Info.newEquip;
			int suitCount = 0;
			int suitEffect = 0;
			// For each team gear piece, its strengthen, enchant and refine rows are looked up
			// separately, and each row that resolves to an effect adds to both accumulators.
			if (teamConfig != null)
			{
				List<PlayerEquip> equips = teamConfig.equips;
				if (equips != null)
				{
					for (int i = 0; i < equips.Count; i++)
					{
						PlayerEquip equip = equips[i];
						TPlayerEquipStren data2 = GameTables.GetTPlayerEquipStren(equip.equipId);
						if (data2 != null)
						{
							table_所有装备效果引用表 effect3 = GameTables.GetTEffect(data2.data.effectId);
							if (effect3 != null)
							{
								EquipAttributeAdd oAd = new EquipAttributeAdd();
								GameTables.parseEquipAttribute(oAd, effect3);
								PmInfo.ParseEquipAttribute(otherAttribute, effect3);
								oAd.Add(ref helpAttribute);
							}
						}
						table_人物装备附魔 data2_devil = GameTables.GetTPlayerEquipDevil(equip.enchantingId);
						if (data2_devil != null)
						{
							table_所有装备效果引用表 effect3 = GameTables.GetTEffect(data2_devil.effectId);
							if (effect3 != null)
							{
								EquipAttributeAdd oAd = new EquipAttributeAdd();
								GameTables.parseEquipAttribute(oAd, effect3);
								PmInfo.ParseEquipAttribute(otherAttribute, effect3);
								oAd.Add(ref helpAttribute);
							}
						}
						TPlayerEquipRefine data3 = GameTables.GetTPlayerEquipRefine(equip.refineId);
						if (data3 != null)
						{
							table_所有装备效果引用表 effect3 = GameTables.GetTEffect(data3.data.effectId);
							if (effect3 != null)
							{
								EquipAttributeAdd oAd = new EquipAttributeAdd();
								GameTables.parseEquipAttribute(oAd, effect3);
								PmInfo.ParseEquipAttribute(otherAttribute, effect3);
								oAd.Add(ref helpAttribute);
							}
						}
					}
				}
				List<PlayerOrna> wings = teamConfig.wing.owns;
				if (wings != null)
				{
					for (int i = 0; i < wings.Count; i++)
					{
						PlayerOrna wing = wings[i];
						TPlayerOrna data4 = GameTables.GetTWing(wing.id);
						if (data4 != null)
						{
							table_所有装备效果引用表 effect4 = GameTables.GetTEffect(data4.effectId);
							if (effect4 != null)
							{
								EquipAttributeAdd oAd = new EquipAttributeAdd();
								GameTables.parseEquipAttribute(oAd, effect4);
								PmInfo.ParseEquipAttribute(otherAttribute, effect4);
								oAd.Add(ref helpAttribute);
							}
						}
					}
				}
				// Ornaments work like wings, but they are read from teamConfig.orna.
				List<PlayerOrna> ornaments = teamConfig.orna.owns;
				for (int i = 0; i < ornaments.Count; i++)
				{
					PlayerOrna ornament = ornaments[i];
					TPlayerOrna data5 = GameTables.GetTOrna(ornament.id);
					if (data5 != null)
					{
						table_所有装备效果引用表 effect5 = GameTables.GetTEffect(data5.effectId);
						if (effect5 != null)
						{
							EquipAttributeAdd oAd = new EquipAttributeAdd();
							GameTables.parseEquipAttribute(oAd, effect5);
							PmInfo.ParseEquipAttribute(otherAttribute, effect5);
							oAd.Add(ref helpAttribute);
						}
					}
				}
			}
			// Honor is cumulative: every level from 1 through honorLevel contributes its effect,
			// so level 3 applies the rows for 1, 2 and 3.
			if (honorLevel != 0)
			{
				for (int i = 1; i <= honorLevel; i++)
				{
					table_道馆名望等级以及收益 honorData = GameTables.GetTGYMLv(i);
					if (honorData != null && honorData.effectID != 0)
					{
						table_所有装备效果引用表 honorEffect = GameTables.GetTEffect(honorData.effectID);
						if (honorEffect != null)
						{
							EquipAttributeAdd hAd = new EquipAttributeAdd();
							GameTables.parseEquipAttribute(hAd, honorEffect);
							GameTables.parseEquipAttribute(otherAttribute, honorEffect);
							hAd.Add(ref helpAttribute);
						}
					}
				}
			}
			// suitEffect is taken from the first non-null slot, and suitCount counts the slots
			// that share it. Each item also applies its level effect from parsedLvs, plus its
			// extra effects and level effects.
			for (int i = 0; i < newEquip.Length; i++)
			{
				NewEquipInfo eEquip = newEquip[i];
				if (eEquip != null)
				{
					table_携带品总表 tEquip = GameTables.GetTEquip(eEquip.type);
					if (suitEffect == 0)
					{
						suitEffect = tEquip.Suiteffect;
					}
					if (suitEffect == tEquip.Suiteffect)
					{
						suitCount++;
					}
					table_所有装备效果引用表 grade = GameTables.GetTEffect(tEquip.parsedLvs[eEquip.level]);
					if (grade != null)
					{
						EquipAttributeAdd agE = new EquipAttributeAdd();
						GameTables.parseEquipAttribute(agE, grade);
						GameTables.parseEquipAttribute(otherAttribute, grade);
						agE.Add(ref helpAttribute);
					}
					if (eEquip.extEffect.Count != 0)
					{
						List<int> extEffect = eEquip.extEffect;
						for (int _j = 0; _j < extEffect.Count; _j++)
						{
							table_所有装备效果引用表 addGrade = GameTables.GetTEffect(extEffect[_j]);
							if (addGrade != null)
							{
								EquipAttributeAdd agE = new EquipAttributeAdd();
								GameTables.parseEquipAttribute(agE, addGrade);
								GameTables.parseEquipAttribute(otherAttribute, addGrade);
								agE.Add(ref helpAttribute);
							}
						}
					}
					if (eEquip.levelEffect.Count != 0)
					{
						List<int> levelEffect = eEquip.levelEffect;
						for (int _j = 0; _j < levelEffect.Count; _j++)
						{
							table_所有装备效果引用表 addLevel = GameTables.GetTEffect(levelEffect[_j]);
							if (addLevel != null)
							{
								EquipAttributeAdd alE = new EquipAttributeAdd();
								GameTables.parseEquipAttribute(alE, addLevel);
								GameTables.parseEquipAttribute(otherAttribute, addLevel);
								alE.Add(ref helpAttribute);
							}
						}
					}
				}
			}
			// The suit bonus applies only when every slot is filled with the same Suiteffect. With
			// 4 slots, one empty slot gives a count of 3 and no bonus.
			if (suitCount == newEquip.Length)
			{
				table_所有装备效果引用表 suit = GameTables.GetTEffect(suitEffect);
				if (suit != null)
				{
					EquipAttributeAdd eAd = new EquipAttributeAdd();
					GameTables.parseEquipAttribute(eAd, suit);
					GameTables.parseEquipAttribute(otherAttribute, suit);
					eAd.Add(ref helpAttribute);
				}
			}
			if (badges != null)
			{
				for (int _i = 0; _i < badges.Count; _i++)
				{
					TPlayerBadge data = GameTables.GetTPlayerBadge(badges[_i]);
					if (data != null)
					{
						table_所有装备效果引用表 effect2 = GameTables.GetTEffect(data.data.effectId);
						if (effect2 != null)
						{
							EquipAttributeAdd bAd = new EquipAttributeAdd();
							GameTables.parseEquipAttribute(bAd, effect2);
							GameTables.parseEquipAttribute(otherAttribute, effect2);
							bAd.Add(ref helpAttribute);
						}
					}
				}
			}
			// First pass: the accumulated bonuses are applied to returnPm before the second group
			// is collected.
			GameTables.addEquipAttribute(returnPm, helpAttribute);
			// Second accumulator for titles, roles, type-attribute levels, guild sciences, team
			// help stats, grid buff and VIP. It is applied after the first pass.
			EquipAttributeAdd pmAttributeAdd = new EquipAttributeAdd();
			if (titles != null)
			{
				for (int _i = 0; _i < titles.Count; _i++)
				{
					table_称号 title = GameTables.GetTTitle(titles[_i]);
					if (title != null)
					{
						table_所有装备效果引用表 tEffect = GameTables.GetTEffect(title.effectId);
						if (tEffect != null)
						{
							EquipAttributeAdd tAd = new EquipAttributeAdd();
							GameTables.parseEquipAttribute(tAd, tEffect);
							GameTables.parseEquipAttribute(otherAttribute, tEffect);
							tAd.Add(ref pmAttributeAdd);
						}
					}
				}
			}
			if (roles != null)
			{
				for (int _i = 0; _i < roles.Count; _i++)
				{
					TPlayerRole role = GameTables.GetTPlayerRole(roles[_i]);
					if (role != null)
					{
						table_所有装备效果引用表 rEffect = GameTables.GetTEffect(role.data.effectId);
						if (rEffect != null)
						{
							EquipAttributeAdd rAd = new EquipAttributeAdd();
							GameTables.parseEquipAttribute(rAd, rEffect);
							GameTables.parseEquipAttribute(otherAttribute, rEffect);
							rAd.Add(ref pmAttributeAdd);
						}
					}
				}
			}
			if (teamConfig != null)
			{
				List<PetTypeAttributeLv> lvs = teamConfig.petTypeAttributeLvs;
				if (lvs != null && lvs.Count != 0)
				{
					for (int _i = 0; _i < lvs.Count; _i++)
					{
						PetTypeAttributeLv lv = lvs[_i];
						table_人物道具回收强化 records = GameTables.GetTPlayerItemRecover(lv.id);
						// A type-attribute level only applies when its row's parsed attribute list
						// contains this species' attribute.
						if (records != null && records.effectId != 0 && records.parsedAttribute.Contains(pm.attribute))
						{
							table_所有装备效果引用表 addAttribute = GameTables.GetTEffect(records.effectId);
							if (addAttribute != null)
							{
								EquipAttributeAdd aAd = new EquipAttributeAdd();
								GameTables.parseEquipAttribute(aAd, addAttribute);
								GameTables.parseEquipAttribute(otherAttribute, addAttribute);
								aAd.Add(ref pmAttributeAdd);
							}
						}
					}
				}
			}
			if (guildScience != null)
			{
				// Personal sciences use AbilityDPS as their effect id, and guild sciences use
				// effectId. A zero id is skipped.
				List<ScienceInfo> pSciences = guildScience.mSciences;
				for (int i = 0; i < pSciences.Count; i++)
				{
					ScienceInfo pScience = pSciences[i];
					table_公会个人科技 tData = GameTables.GetTSocietyPersonalScience(pScience.id, pScience.lv);
					if (tData != null)
					{
						if (tData.AbilityDPS != 0)
						{
							table_所有装备效果引用表 tpdAdd = GameTables.GetTEffect(tData.AbilityDPS);
							if (tpdAdd != null)
							{
								EquipAttributeAdd tDp = new EquipAttributeAdd();
								GameTables.parseEquipAttribute(tDp, tpdAdd);
								GameTables.parseEquipAttribute(otherAttribute, tpdAdd);
								tDp.Add(ref pmAttributeAdd);
							}
						}
					}
				}
				List<ScienceInfo> gSciences = guildScience.gSciences;
				for (int i = 0; i < gSciences.Count; i++)
				{
					ScienceInfo gScience = gSciences[i];
					table_公会科技 tData = GameTables.GetTSocietyScience(gScience.id, gScience.lv);
					if (tData != null)
					{
						if (tData.effectId != 0)
						{
							table_所有装备效果引用表 gAdd = GameTables.GetTEffect(tData.effectId);
							if (gAdd != null)
							{
								EquipAttributeAdd gP = new EquipAttributeAdd();
								GameTables.parseEquipAttribute(gP, gAdd);
								GameTables.parseEquipAttribute(otherAttribute, gAdd);
								gP.Add(ref pmAttributeAdd);
							}
						}
					}
				}
			}
			if (teamConfig != null)
			{
				if (teamConfig.helpAttribute != null)
				{
					// Team help stats are flat adds, with spAtk and spDef mapped onto the atkSp
					// and defSp fields.
					pmAttributeAdd.hp += teamConfig.helpAttribute.hp;
					pmAttributeAdd.atk += teamConfig.helpAttribute.atk;
					pmAttributeAdd.def += teamConfig.helpAttribute.def;
					pmAttributeAdd.atkSp += teamConfig.helpAttribute.spAtk;
					pmAttributeAdd.defSp += teamConfig.helpAttribute.spDef;
					pmAttributeAdd.spe += teamConfig.helpAttribute.speed;
				}
			}
			// Formation 0 with grid 0 means no slot, so no grid bonus is looked up.
			table_阵容格子加成 gridBuff = (formation == 0 && grid == 0) ? null : GameTables.GetGridUpClassData(formation, grid);
			if (gridBuff != null)
			{
				pmAttributeAdd.atk += gridBuff.atk;
				pmAttributeAdd.def += gridBuff.def;
				pmAttributeAdd.atkSp += gridBuff.atkSp;
				pmAttributeAdd.defSp += gridBuff.defSp;
				pmAttributeAdd.spe += gridBuff.spe;
				pmAttributeAdd.hp += gridBuff.hp;
			}
			if (vipLevel > 0)
			{
				// The VIP abilityAdd is added as an equal percent bonus to all six stats.
				table_vip设置 vip = GameTables.GetTVip(vipLevel);
				if (vip != null)
				{
					double rate = vip.abilityAdd;
					pmAttributeAdd.hpPer += rate;
					pmAttributeAdd.atkPer += rate;
					pmAttributeAdd.defPer += rate;
					pmAttributeAdd.atkSpPer += rate;
					pmAttributeAdd.defSpPer += rate;
					pmAttributeAdd.spePer += rate;
				}
			}
			GameTables.addEquipAttribute(returnPm, pmAttributeAdd);
			// Stats are floored at 1 and then truncated toward zero, so 12.7 becomes 12 and -5
			// becomes 1.
			returnPm.hp = Math.Max(returnPm.hp, 1.0);
			returnPm.atk = Math.Max(returnPm.atk, 1.0);
			returnPm.def = Math.Max(returnPm.def, 1.0);
			returnPm.spAtk = Math.Max(returnPm.spAtk, 1.0);
			returnPm.spDef = Math.Max(returnPm.spDef, 1.0);
			returnPm.speed = Math.Max(returnPm.speed, 1.0);
			returnPm.hp = (double)((int)returnPm.hp);
			returnPm.atk = (double)((int)returnPm.atk);
			returnPm.def = (double)((int)returnPm.def);
			returnPm.spAtk = (double)((int)returnPm.spAtk);
			returnPm.spDef = (double)((int)returnPm.spDef);
			returnPm.speed = (double)((int)returnPm.speed);
			return returnPm;
		}
		/// <summary>
		/// Copies each field of Data onto Info, then reloads the table rows. Only when newEquips is
		/// given are the carried-item slots rebuilt by matching each nonzero bring id. Zero ids
		/// leave their slot as it was, and unmatched ids store null.
		/// </summary>
		public void Update(List<NewEquipInfo> newEquips = null)
		{
			this.Info.advance = this.Data.advance;
			this.Info.artifact = this.Data.artifact;
			this.Info.effort = this.Data.effort;
			this.Info.effortLv = this.Data.effortLv;
			this.Info.equip = this.Data.equip;
			this.Info.exp = this.Data.exp;
			this.Info.gender = this.Data.gender;
			this.Info.gift = this.Data.gift;
			this.Info.giftAbility = this.Data.giftAbility;
			this.Info.giftEquip = this.Data.giftEquip;
			this.Info.giftSkill = this.Data.giftSkill;
			this.Info.id = this.Data.id;
			this.Info.intimacy = this.Data.intimacy;
			this.Info.intimacyLv = this.Data.intimacyLv;
			this.Info.iv = this.Data.iv;
			this.Info.ivFreshCount = this.Data.ivFreshCount;
			this.Info.lv = this.Data.lv;
			this.Info.nature = this.Data.nature;
			this.Info.rebornCount = this.Data.rebornCount;
			this.Info.skills = this.Data.skills;
			this.Info.skillSettings = this.Data.skillSettings;
			this.Info.slot = this.Data.slot;
			this.Info.stage = this.Data.stage;
			this.Info.star = this.Data.star;
			this.Info.type = this.Data.type;
			this.Info.isUnlock = this.Data.isUnlock;
			this.Info.ballId = this.Data.ballId;
			if (newEquips != null)
			{
				for (int i = 0; i < this.Data.bring.Length; i++)
				{
					if (this.Data.bring[i] != 0)
					{
						NewEquipInfo item = Enumerable.FirstOrDefault<NewEquipInfo>(newEquips, (NewEquipInfo e) => e.id == this.Data.bring[i]);
						this.Info.newEquip[i] = item;
					}
				}
			}
			this.Type = GameTables.GetPmClassData(this.Data.type);
			if (this.Data.nature > 0)
			{
				this.NatureAdd = GameTables.GetPmNatureAdd(this.Data.nature);
			}
			this.LoveAdd = GameTables.GetPmLoveLevelClassData(this.Data.intimacyLv);
		}
		/// <summary>
		/// Raises the level by one and refreshes Info and the table rows. No cap is checked here.
		/// </summary>
		public void Upgrade()
		{
			this.Data.lv++;
			this.Update(null);
		}
		/// <summary>
		/// Adds intimacy and rolls it into levels, carrying the remainder forward. Example: 80 + 50
		/// with a 100 threshold gives the next level with 30 left, which is then checked against
		/// the next row's threshold. This stops at the max level or at a row with no positive exp.
		/// Non-positive input, or a record already at max level, changes nothing.
		/// </summary>
		public void AddLoveExp(int loveAdd)
		{
			if (loveAdd > 0)
			{
				int maxLoveLevel = GameTables.GetPmMaxLoveLevel();
				if (this.Data.intimacyLv < maxLoveLevel)
				{
					table_宝可梦亲密度 pmLoveLevel = GameTables.GetPmLoveLevelClassData(this.Data.intimacyLv);
					this.Data.intimacy += loveAdd;
					while (this.Data.intimacyLv < maxLoveLevel && pmLoveLevel.exp > 0 && this.Data.intimacy >= pmLoveLevel.exp)
					{
						this.Data.intimacy -= pmLoveLevel.exp;
						this.Data.intimacyLv++;
						pmLoveLevel = GameTables.GetPmLoveLevelClassData(this.Data.intimacyLv);
					}
				}
			}
		}
		/// <summary>
		/// True only when all six effort values are strictly below the current effort tier's
		/// per-stat limit. A missing tier row gives false.
		/// </summary>
		public bool CanPromoteEffort()
		{
			table_努力值升阶 levelEffort = GameTables.GetTElfSeerValue(this.Data.effortLv);
			if (levelEffort == null)
			{
				return false;
			}
			int up = levelEffort.everyValueLimit;
			PokemonStats pmEffort = this.Data.effort;
			return pmEffort.atk < up && pmEffort.def < up && pmEffort.hp < up && pmEffort.spAtk < up && pmEffort.spDef < up && pmEffort.speed < up;
		}
		/// <summary>
		/// Same check after adding the proposed amounts. A stat that would land exactly on the
		/// limit makes it false.
		/// </summary>
		public bool CanPromoteEffort(int atk, int def, int hp, int spAtk, int spDef, int speed)
		{
			table_努力值升阶 levelEffort = GameTables.GetTElfSeerValue(this.Data.effortLv);
			if (levelEffort == null)
			{
				return false;
			}
			int up = levelEffort.everyValueLimit;
			PokemonStats pmEffort = this.Data.effort;
			return pmEffort.atk + atk < up && pmEffort.def + def < up && pmEffort.hp + hp < up && pmEffort.spAtk + spAtk < up && pmEffort.spDef + spDef < up && pmEffort.speed + speed < up;
		}
		/// <summary>
		/// Adds effort values, clamping each stat to the tier limit when the tier row exists and
		/// adding without a cap otherwise. It then logs the reason with the new totals and the
		/// requested amounts.
		/// </summary>
		public void AddEffort(int atk, int def, int hp, int spAtk, int spDef, int speed, string reason)
		{
			PokemonStats pmEffort = this.Data.effort;
			table_努力值升阶 levelEffort = GameTables.GetTElfSeerValue(this.Data.effortLv);
			if (levelEffort != null)
			{
				int limit = levelEffort.everyValueLimit;
				pmEffort.atk = Math.Min(limit, pmEffort.atk + atk);
				pmEffort.def = Math.Min(limit, pmEffort.def + def);
				pmEffort.hp = Math.Min(limit, pmEffort.hp + hp);
				pmEffort.spAtk = Math.Min(limit, pmEffort.spAtk + spAtk);
				pmEffort.spDef = Math.Min(limit, pmEffort.spDef + spDef);
				pmEffort.speed = Math.Min(limit, pmEffort.speed + speed);
			}
			else
			{
				pmEffort.atk += atk;
				pmEffort.def += def;
				pmEffort.hp += hp;
				pmEffort.spAtk += spAtk;
				pmEffort.spDef += spDef;
				pmEffort.speed += speed;
			}
			string oldValue = reason;
			string newValue = string.Format("atk:{0},def:{1},hp:{2},spAtk:{3},spDef:{4},speed:{5}|{6},{7},{8},{9},{10},{11}", new object[]
			{
				pmEffort.atk,
				pmEffort.def,
				pmEffort.hp,
				pmEffort.spAtk,
				pmEffort.spDef,
				pmEffort.speed,
				atk,
				def,
				hp,
				spAtk,
				spDef,
				speed
			});
			EasyGame.Log.Debug("{0},{1}", new object[]
			{
				oldValue,
				newValue
			});
		}
	}
}
