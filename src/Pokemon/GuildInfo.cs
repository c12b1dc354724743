/*
 * Plain records of a guild and of one member's standing in it, plus the science lists they share.
 * MemberInfo.ToMyGuildInfo merges a member's own record with the guild's GuildScienceInfo into one
 * MyGuildInfo. It assigns the member's lists by reference rather than copying them, so later
 * changes to those lists on either side show on both. BuildingInfo stores only a building type and
 * degree, and its level comes from the game tables.
 */
using System;
using System.Collections.Generic;
using Pokemon.Protocol;

namespace Pokemon
{
    // 建筑信息
    public class BuildingInfo
    {
        public GuildBuildingType type;
        public int degree;
        /// <summary>
        /// Not stored: each read asks GameTables for the level that matches type and degree, so a
        /// change to degree shows at once.
        /// </summary>
        public int Level
        {
            get
            {
                return GameTables.GetGuildBuildingLv(type, degree);
            }
        }
    }


    /// <summary>
    /// 会员信息
    /// </summary>
    public class MemberInfo
    {
        /// <summary>
        /// 公会id
        /// </summary>
        public int guildId;
        /// <summary>
        /// 职位
        /// </summary>
        public GuildPositionType position;
        /// <summary>
        /// 贡献度
        /// </summary>
        public int contributionValue;
        /// <summary>
        /// 历史总贡献度
        /// </summary>
        public int maxContributionValue;
        /// <summary>
        /// 今日贡献度
        /// </summary>
        public int dailyContributionValue;
        /// <summary>
        /// 今日商店购买次数
        /// </summary>
        public int shopBuyCount;
        /// <summary>
        /// 弹药建筑产量次数
        /// </summary>
        public List<Item> bootyBuilding = new List<Item>();
        /// <summary>
        /// 金币建筑产量次数
        /// </summary>
        public List<Item> goldBuilding = new List<Item>();
        /// <summary>
        /// 钻石建筑产量次数
        /// </summary>
        public List<Item> gemBuilding = new List<Item>();
        /// <summary>
        /// boss次数
        /// </summary>
        public int bossCount;
        /// <summary>
        /// 离开的精灵
        /// </summary>
        public List<LeavePokemonInfo> leavePokemon = new List<LeavePokemonInfo>();

        /// <summary>
        /// 科技次数
        /// </summary>
        public MemberScienceInfo mScience = new MemberScienceInfo();

        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime time = DateTime.Now;
        /// <summary>
        /// 每日奉献是否刷新
        /// </summary>
        public int isRefreshDonate;
        /// <summary>
        /// gScience must not be null, because its gSciences is read. The method also writes into
        /// info.scienceInfo without creating it, so it relies on a new MyGuildInfo already holding
        /// one.
        /// </summary>
        public MyGuildInfo ToMyGuildInfo(GuildScienceInfo gScience)
        {
            var info = new MyGuildInfo();
            // These lists are the member's own objects, not copies; adding to info.bootyBuilding
            // also adds to this member's list.
            info.bootyBuilding = bootyBuilding;
            info.bossCount = bossCount;
            info.contributionValue = contributionValue;
            info.dailyContributionValue = dailyContributionValue;
            info.gemBuilding = gemBuilding;
            info.goldBuilding = goldBuilding;
            info.guildId = guildId;
            info.leavePokemon = leavePokemon;
            info.maxContributionValue = maxContributionValue;
            info.position = position;
            info.shopBuyCount = shopBuyCount;
            // The science view is mixed: both counts and the member's sciences come from mScience,
            // and only gSciences comes from the guild.
            info.scienceInfo.gCount = mScience.gCount;
            info.scienceInfo.gSciences = gScience.gSciences;
            info.scienceInfo.mCount = mScience.mCount;
            info.scienceInfo.mSciences = mScience.mSciences;
            info.isRefreshDonate = isRefreshDonate;
            return info;
        }
    }

    /// <summary>
    /// sid and pid record the server and creator of the guild; id is its own number.
    /// </summary>
    public class GuildInfo
    {
        public int id;
        /// <summary>
        /// 服务器id
        /// </summary>
        public int sid;
        /// <summary>
        /// 创建者id
        /// </summary>
        public int pid;
        /// <summary>
        /// 等级
        /// </summary>
        public int level;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createTime;
        /// <summary>
        /// 图标
        /// </summary>
        public int icon;
        /// <summary>
        /// 修改名称消耗的数量
        /// </summary>
        public int ownItemCount;
        public string name;
        /// <summary>
        /// 公告
        /// </summary>
        public string notice;
        /// <summary>
        /// 宣言
        /// </summary>
        public string declaration;
        /// <summary>
        /// None of these lists has an initializer, so each stays null until it is set. This differs
        /// from gScience, which always starts as an empty object.
        /// </summary>
        public List<GuildBuildingInfo> buildingList;
        public List<Message> messageList;
        public List<GuildJournal> journalList;
        public List<PlayerInfo> applicationList;
        public List<GuildBossInfo> boss;
        public List<GuildDonate> donate;
        // 科技
        public GuildScienceInfo gScience = new GuildScienceInfo();
    }

    /// <summary>
    /// Per-member science data: both count lists and the member's own sciences. The guild-wide
    /// sciences live in GuildScienceInfo instead.
    /// </summary>
    public class MemberScienceInfo
    {
        public List<Item> mCount = new List<Item>();
        public List<Item> gCount = new List<Item>();
        public List<ScienceInfo> mSciences = new List<ScienceInfo>();
    }

    public class GuildScienceInfo
    {
        public List<ScienceInfo> gSciences = new List<ScienceInfo>();
    }
}
