/*
 * Loads and validates gym data. Each Parse method calls Parse on every row of a source list and
 * builds a lookup: stage info and gyms are keyed by id, and rewards are grouped by type into
 * TurntableItem lists. Each Check method walks the rows and logs problems. The getters read these
 * lookups, and DrawTurntable makes a weighted pick. ParseTGYMStageInfoTbl must run before
 * CheckTGYMTbl, because the check resolves stages through GetTGYMStageInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using EasyGame;

namespace Pokemon
{
    public static partial class GameTables
    {
        public static table_道馆关卡信息 GetTGYMStageInfo(int id)
		{
			table_道馆关卡信息 tbl;
			// On a missing id this logs an error and returns the type's default value.
			if(TGYMStageInfoTbl.TryGetValue(id,out tbl))return tbl;
			Log.Error("GetTGYMStageInfo:find no data for id:{0}",id);
			return tbl;
		}
		
		public static table_道馆表 GetTGYM(int id)
		{
			table_道馆表 tbl;
			if(TGYMTbl.TryGetValue(id,out tbl))return tbl;
			return tbl;
		}
		
		public static table_道馆名望等级以及收益 GetTGYMLv(int lv)
		{
			// lv is 1-based, so lv 1 maps to index 0, and anything outside 1..Count gives null.
			if(lv < 1 || lv > 道馆名望等级以及收益.Count)return null;
			return 道馆名望等级以及收益[lv - 1];
		}
		
		public static List<TurntableItem> GetTGYMRewardsByType(int type)
		{
			List<TurntableItem> items;
			if(TGYMRewardTbl.TryGetValue(type,out items))return items;
			return items;
		}
		
		public static TurntableItem DrawTurntable(List<TurntableItem> items,Random rand)
		{
			var sum = items.Sum(e=>e.weight);
			// num falls in [0, sum). With weights 3 and 1, sum is 4: num 0–2 picks the first item
			// and num 3 picks the second. Items with zero weight are never picked. If the total is
			// 0, num is 0, no item matches, and the method returns null.
			var num = rand.Next(0,sum);
			int value = 0;
			for(int i=0,max=items.Count;i<max;i++)
			{
				var e = items[i];
				value += e.weight;
				if(num < value){
					return e;
				}
			}
			Log.Error("DrawTurntable:by rand,sum:{0},num:{1},value:{2}",sum,num,value);
			return null;
		}

        public static void ParseTGYMTbl()
		{
			foreach(var e in 道馆表)e.Parse();
			TGYMTbl = 道馆表.ToDictionary(e=>e.Id);
		}

        public static void CheckTGYMTbl()
		{
			foreach(var tgym in 道馆表)
			{
				var stages = tgym.parsedInclude;
				if(stages == null || stages.Count == 0){Log.Error("道馆表:错误的包含关卡:{0},id:{1}",tgym.Include,tgym.Id);continue;}
				var stage = GetTGYMStageInfo(stages[0]);
				if(stage == null){Log.Error("道馆表:错误的包含关卡:{0},id:{1}",stages[0],tgym.Id);continue;}
				int index = 0;
				// Follows the NextMission links from the first included stage until a link is 0.
				// Each next id must equal the next entry in parsedInclude.
				while(stage.NextMission != 0)
				{
					index++;
					var next = GetTGYMStageInfo(stage.NextMission);
					if(next == null){Log.Error("道馆表:未知的下一关卡id:{0},current:{1},id:{2}",stage.NextMission,stage.id,tgym.Id);break;}
					if(index >= stages.Count || stage.NextMission != stages[index]){
						Log.Error("道馆表:下一关id不匹配,current:{0},id:{1}",stage.id,tgym.Id);
						break;
					}
					stage = next;
				}
			}
		}

        public static void ParseTGYMStageInfoTbl()
		{
			foreach(var e in 道馆关卡信息)e.Parse();
			TGYMStageInfoTbl = 道馆关卡信息.ToDictionary(e=>e.id);
		}

        public static void CheckTGYMStageInfoTbl()
		{
			foreach(var e in 道馆关卡信息)
			{
				if(InvalidDungeonsMonsters(e.bossID))Log.Error("道馆关卡信息:未知关卡怪物:{0},id:{1}",e.bossID,e.id);
			}
		}

        public static void ParseGYMRewardTbl()
		{
			foreach(var e in 道馆转盘奖励)e.Parse();
			// Rows that share a type end up in one list, in their source order.
			TGYMRewardTbl = 道馆转盘奖励.GroupBy(e=>e.type).ToDictionary(g=>g.Key,g=>g.Select(e=>e.ToTurntableItem()).ToList());
		}
		
        public static void CheckGYMRewardTbl()
		{
			foreach(var tbl in 道馆转盘奖励)
			{
				// A weight of 0 makes this reward impossible to draw in DrawTurntable.
				if(tbl.weight == 0)Log.Error("道馆转盘奖励表:invalid weight:{0},id:{1}",tbl.weight,tbl.id);
				if(tbl.parsedItems != null){
					if(InvalidItem(tbl.parsedItems.type))Log.Error("道馆转盘奖励表:未知的道具类型:{0},id:{1}",tbl.parsedItems.type,tbl.id);
					if(tbl.parsedItems.count < 1)Log.Error("道馆转盘奖励表:未知的道具数量:{0},id:{1}",tbl.parsedItems.count,tbl.id);
				}
			}
		}
    }
}
