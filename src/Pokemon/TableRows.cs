using System.Collections.Generic;
using EasyGame;

namespace Pokemon
{
    /**** 常量 ****/
    /// <summary>
    /// One row of TConstants_常量.csv: the name of a Constant field and its value as text.
    /// </summary>
    public class ConstantValue
    {
        public string ConstName;
        public string ConstValue;
    }

    /// <summary>
    /// The rows of TConstants_常量.csv as read, name and text value.
    /// </summary>
    public class TConstants
    {
        public List<ConstantValue> values;

        public static TConstants LoadCSV(string fn)
        {
            return new TConstants { values = CSVReader.LoadAsObjects<ConstantValue>(fn, "GBK") };
        }
    }

    /**** 宝可梦 ****/
    public class table_宝可梦
    {
        public List<Item> parsedSkill;
        public List<int> parsedLearnSkill;
        public List<Item> parsedUpItem;
        public Item parsedUpPrice;
        public List<int> parsedUpElfSp;
        public List<Item>[] parsedUpItemSp;
        public Item[] parsedUpPriceSp;
        public List<int> parsedStarPokemon;
        public List<Item> parseStarUpCost;
        public Item parsedDebrisNeed;
        public List<double> parsedAbliUp;
        public int id; // 编号
        public string name; // 名称
        public int quality; // 品质
        public int rarity; // 稀有度(生蛋权重)
        public int rarityStar; // 稀有星级
        public int attribute; // 属性
        public int attribute2; // 第二属性
        public int ability; // 特性
        public int hp;
        public int atk;
        public int def;
        public int atkSp;
        public int defSp;
        public int spe;
        public string skill; // 技能;习得亲密度|...
        public string learnSkill; // 可学技能
        public int upElf; // 进化后
        public int upLv; // 进化等级
        public int upLoveLv; // 进化亲密度等级
        public string upItem; // 进化道具
        public string upPrice; // 进化货币
        public string upElfSp; // 特殊进化后
        public string upItemSp; // 特殊进化道具,每个分支以':'分开
        public string upPriceSp; // 特殊进化货币,每个分支以':'分开
        public int downElf; // 进化前
        public int hatch; // 孵化分钟
        public string starPokemon; // 升星可用宝可梦
        public string starUpCost; // 每星升星消耗
        public string debrisNeed; // 碎片兑换所需
        public int CostMoney; // 碎片兑换金币
        public string abliUp; // 每星属性加成
        public int talentGroupId; // 天赋树

        /// <summary>
        /// Items are "type;count" joined by '|'. The special evolution costs hold one entry per
        /// target of upElfSp, in the same order, separated by ':'; an empty entry costs nothing of
        /// that kind. Blank cells leave the parsed field null, except the skill list, which is
        /// empty then.
        /// </summary>
        public void Parse()
        {
            if (!string.IsNullOrEmpty(skill))
                parsedSkill = skill.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
            else
                parsedSkill = new List<Item>();
            if (!string.IsNullOrEmpty(learnSkill))
                parsedLearnSkill = learnSkill.ToIntList(GameTables.itemSeparator1);
            if (!string.IsNullOrEmpty(upItem))
                parsedUpItem = upItem.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
            if (!string.IsNullOrEmpty(upPrice))
                parsedUpPrice = upPrice.ToItem(GameTables.itemSeparator1);
            if (!string.IsNullOrEmpty(upElfSp))
                parsedUpElfSp = upElfSp.ToIntList(GameTables.itemSeparator1);
            if (!string.IsNullOrEmpty(upItemSp))
            {
                var branches = upItemSp.Split(':');
                parsedUpItemSp = new List<Item>[branches.Length];
                for (int i = 0; i < branches.Length; i++)
                {
                    if (!string.IsNullOrEmpty(branches[i]))
                        parsedUpItemSp[i] = branches[i].ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
                }
            }
            if (!string.IsNullOrEmpty(upPriceSp))
            {
                var branches = upPriceSp.Split(':');
                parsedUpPriceSp = new Item[branches.Length];
                for (int i = 0; i < branches.Length; i++)
                {
                    if (!string.IsNullOrEmpty(branches[i]))
                        parsedUpPriceSp[i] = branches[i].ToItem(GameTables.itemSeparator1);
                }
            }
            if (!string.IsNullOrEmpty(starPokemon))
                parsedStarPokemon = starPokemon.ToIntList(GameTables.itemSeparator1);
            if (!string.IsNullOrEmpty(starUpCost))
                parseStarUpCost = starUpCost.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
            if (!string.IsNullOrEmpty(debrisNeed))
                parsedDebrisNeed = debrisNeed.ToItem(GameTables.itemSeparator1);
            if (!string.IsNullOrEmpty(abliUp))
                parsedAbliUp = abliUp.ToDoubleList(GameTables.itemSeparator1);
        }
    }

    /**** 关卡信息: what the client is sent of a dungeon ****/
    public class TDungeon
    {
        public int id;
        public string name;
        public int bg;
        public int fights;
        public int goldGet;
        public int expElf;
        public int expLead;
        public string Reward;
        public int Gold;
        public int Exp;
        public int playExp;
        public int MaxGold;
        public int MaxExp;
        public int Formation;
        public int boss;
    }

    /**** 怪物能力: one monster of a dungeon ****/
    public class TDungeonsMonsters
    {
        public int DungeonsID;
        public int ElfID;
        public int Level;
        public int Grid; // 阵容格子
        public string Skill;
        public float bossScale;
        public int HPFixation;
        public int HpIndiv;
        public int AtkIndiv;
        public int DefIndiv;
        public int AtkSpIndiv;
        public int DefSpIndiv;
        public int SpeIndiv;
        public int HpBase;
        public int AtkBase;
        public int DefBase;
        public int AtkSpBase;
        public int DefSpBase;
        public int SpeBase;
        public int LoveLevel;
        public int star;
        public int Buff1;
        public int Buff1Parm;
        public int Buff2;
        public int Buff2Parm;
        public int AddHpBase;
        public int AddAtkBase;
        public int AddDefBase;
        public int AddAtkSpBase;
        public int AddDefSpBase;
        public int AddSpeBase;
        public int LoveExp;
    }
}
