using System;

namespace Game
{
    /// <summary>
    /// t_activities.state.
    /// </summary>
    public enum ActivityState
    {
        OnGoing = 1,
        Ended = 2,
    }

    /// <summary>
    /// The type argument of the DataSync command.
    /// </summary>
    public enum DataSyncType
    {
        Use = 1,
        EditDiamond = 2,
        EditEfId = 3,
        EditLevelId = 4,
        EditQuest = 5,
        EditVipExp = 6,
        PrintPlayerIfo = 7,
        PrintPlayerExt = 8,
        EditConsumption = 9,
        PrintPlayerPms = 10,
    }

    /// <summary>
    /// A t_beast_task row: the 神兽 exchange shop of one server.
    /// </summary>
    public class BeastTaskData
    {
        public int sid;
        public int week;
        public string item;
        public DateTime lastTime;
        public int taskWeek;
    }

    /// <summary>
    /// A t_elf_task row: one 精灵中心 capture task of one server.
    /// </summary>
    public class ElfTaskData
    {
        public int sid;
        public int taskID;
        public string pmids;
        public DateTime lastTime;
    }

    /// <summary>
    /// A t_bestlevel row: the best 最高通关 record of one server.
    /// </summary>
    public class LevelData
    {
        public int sid;
        public int pid;
        public int level;
        public int fightValue;
        public string pmids;
    }
}
