using System;
using System.Collections.Generic;

namespace Pokemon
{
    /// <summary>
    /// 被掠夺: the player who plundered and the gold taken, pushed to the plundered player.
    /// </summary>
    public class Plunder
    {
        public PlayerInfo Enemy;
        public int Money;
    }

    /// <summary>
    /// 系统公告 as the login reply carries it.
    /// </summary>
    public class SystemNotice
    {
        public int id;
        public int type;
        public string content;
        public DateTime beginTime;
        public DateTime endTime;
        public int duration;
        public int loop;
        public int state;
    }

    /// <summary>
    /// 繁殖结果: the incubation list with the new egg, and the emptied mating mart.
    /// </summary>
    public class Combine
    {
        public List<PmIncubation> incubation;
        public PmMart mart;
    }

    /// <summary>
    /// 圆圆月饼: feeding experience of the activity version, and the reward indexes taken.
    /// </summary>
    public class Yuanyuan
    {
        public int version;
        public int Feedexp;
        public List<int> PickUp = new List<int>();
    }

    /// <summary>
    /// 七日任务: per day the task progress, the count of finished tasks, and which finish rewards
    /// (by index) were taken.
    /// </summary>
    public class Sevendays
    {
        public int version;
        public int day;
        public int finish;
        public List<SevendaysItem> items = new List<SevendaysItem>();
        public List<int> got = new List<int>();

        public bool Got(int index)
        {
            return got.Contains(index);
        }

        public void Set(int index)
        {
            if (!got.Contains(index))
                got.Add(index);
        }
    }
}
