/*
 * Holds one player's ranked PvP record and writes it to the t_player_rankpvp MySQL table.
 * RankPvPData carries the stored columns, and RankPvPMember wraps it with the player's info, a
 * battle list and a random source. Init sets pInfo and battles, which Save, Create and Info all
 * read, so it must come first. Create inserts the row and Save later updates it by sid and pid.
 */
using System;
using System.Collections.Generic;

namespace Pokemon
{
    public class RankPvPData
    {
        public int sid;
        public int pid;
        public int area;
        public int dan;
        public int victory;
        public int victoryCount;
        public int battle;
        public int honor;
        /// <summary>
        /// JSON text of RankPvPMember.battles, rewritten from the list by Save and Create just
        /// before each database write.
        /// </summary>
        public string battles;
        public DateTime time = DateTime.Now;
    }
    public class RankPvPMember
    {
        public RankPvPData data = new RankPvPData();
        public PlayerInfo pInfo;
        public List<int> battles;
        /// <summary>
        /// The seed is Environment.TickCount, so members built within the same tick draw identical
        /// sequences.
        /// </summary>
        public Random rand = new Random(Environment.TickCount);
        public List<AssistInfo> matched = new List<AssistInfo>();

        /// <summary>
        /// 报名: starts the member in the area at its first grade with a fresh season record.
        /// </summary>
        public void Init(int dan, int area, PlayerInfo info)
        {
            pInfo = info;
            battles = new List<int>();
            data.sid = info.sid;
            data.pid = info.pid;
            data.area = area;
            data.dan = dan;
            data.victory = 0;
            data.victoryCount = 0;
            data.battle = 0;
            data.honor = 0;
            data.time = DateTime.Now;
        }

        public async System.Threading.Tasks.Task Save()
        {
            data.battles = EasyGame.JSON.Serialize(this.battles);
            // The arguments match @p0 through @p9 in order; sid and pid only select the row, and
            // the other columns are overwritten.
            await Game.DatabaseMysql.ExecuteSQLAsync("update `t_player_rankpvp` set `area`=@p2,`dan`=@p3,`victory`=@p4,`victoryCount`=@p5,`battle`=@p6,`honor`=@p7,`battles`=@p8,`time`=@p9 where `sid`=@p0 and `pid`=@p1;",
                data.sid, data.pid, data.area, data.dan, data.victory, data.victoryCount, data.battle, data.honor, data.battles, data.time);
        }
        public async System.Threading.Tasks.Task Create()
        {
            data.battles = EasyGame.JSON.Serialize(this.battles);
            // A row for this sid and pid should not already exist; Save covers later changes.
            await Game.DatabaseMysql.ExecuteSQLAsync("insert into `t_player_rankpvp`(`sid`,`pid`,`area`,`dan`,`victory`,`victoryCount`,`battle`,`honor`,`battles`,`time`) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9);",
                data.sid, data.pid, data.area, data.dan, data.victory, data.victoryCount, data.battle, data.honor, data.battles, data.time);
        }
        public RankPvPMemberInfo Info
        {
            get
            {
                RankPvPMemberInfo info = new RankPvPMemberInfo();
                info.sid = data.sid;
                info.pid = data.pid;
                info.name = pInfo.name;
                info.area = data.area;
                info.battle = data.battle;
                // This is the member's own list, not a copy, so later changes to it also show
                // through the returned info.
                info.battles = this.battles;
                info.dan = data.dan;
                info.honor = data.honor;
                info.victory = data.victory;
                info.victoryCount = data.victoryCount;
                return info;
            }
        }
        /// <summary>
        /// 是否掉落积分,概率50%
        /// </summary>
        public bool Degrade()
        {
            // Next(0,100) yields 0 to 99, and the 50 values 0 to 49 return true.
            int n=rand.Next(0,100);
            return n < 50;
        }
    }
    public class RankPvPAreaInfo
    {

    }
}
