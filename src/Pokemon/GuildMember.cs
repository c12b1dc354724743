/*
 * Wraps one guild membership: the player's display info, the stored MemberInfo and, while the
 * player is linked on this server, the PokemonPlayer. GuildMemberInfo builds a summary for
 * sending, Save writes the record through the shared data storage, and ClearDataWhenNewDay resets
 * daily counters in memory only, leaving the write to a later Save.
 */
using System;
using System.Linq;
using System.Reflection;
using Pokemon.Protocol;

namespace Pokemon
{
    /// <summary>
    /// 工会会员
    /// </summary>
    public class GuildMember
    {
        public PlayerInfo playerInfo;
        public MemberInfo info;
        public GuildMemberInfo GuildMemberInfo
        {
            get
            {
                // A new object is built on each access from five member fields.
                GuildMemberInfo result = new GuildMemberInfo() { playerInfo = playerInfo, position = info.position, contributionValue = info.contributionValue, dailyContributionValue = info.dailyContributionValue, time = info.time };
                return result;
            }
        }
        /// <summary>
        /// Null while the player is not linked; set by Guild.PlayerLogin and cleared on logoff,
        /// removal or dissolution.
        /// </summary>
        public PokemonPlayer Player { get; set; }
        public void Update()
        {
        }

        /// <summary>
        /// 保存会员数据
        /// </summary>
        public void Save()
        {
            Game.VeldaTec.DataStorage.UpdatePokemonGuildMember(this.ToTGuildMember());
        }

        /// <summary>
        /// 隔天清理
        /// </summary>
        public void ClearDataWhenNewDay()
        {
            // bossCount is raised to the daily allowance but never lowered: with an allowance of
            // 3, 1 becomes 3 and 5 stays 5.
            info.bossCount = Math.Max(info.bossCount, GameTables.Constant.guildBossCount);
            info.dailyContributionValue = 0;
            // The three building lists keep their entries; only each item's count returns to 0.
            var list = info.bootyBuilding;
            for (int i = 0, iEnd = list.Count; i < iEnd; i++)
            {
                Item item = list[i];
                item.count = 0;
            }

            list = info.goldBuilding;
            for (int i = 0, iEnd = list.Count; i < iEnd; i++)
            {
                Item item = list[i];
                item.count = 0;
            }

            list = info.gemBuilding;
            for (int i = 0, iEnd = list.Count; i < iEnd; i++)
            {
                Item item = list[i];
                item.count = 0;
            }
            // 科技次数

            var listScience = info.mScience.gCount;
            // The guild and personal science counters are reset the same way.
            for (int i = 0, iEnd = listScience.Count; i < iEnd; i++)
            {
                Item item = listScience[i];
                item.count = 0;
            }
            listScience = info.mScience.mCount;
            for (int i = 0, iEnd = listScience.Count; i < iEnd; i++)
            {
                Item item = listScience[i];
                item.count = 0;
            }
        }
    }
}
