/*
 * Picks up to three PvP opponents for a player from a server's ranking list. Match gathers
 * candidates from two rank bands scaled from the player's own rank and two fight bands scaled from
 * their fight value, tagging each candidate with its band (1 to 4). It de-duplicates by player,
 * drops the player themself, shuffles, then fills slots by band with fallbacks.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Pokemon
{
	class MatchPlayer
	{
		public int ID;
		public PlayerRankData Player;
		
		public MatchPlayer(int id, PlayerRankData player)    {   ID = id;   Player = player;  }
		
		/// <summary>
		/// Equality and hashing use Player only, so a player found in several bands keeps the tag
		/// of the first band that added them.
		/// </summary>
		public override int GetHashCode()    {	return Player.GetHashCode();	}
		
		public override bool Equals(object obj)
		{
			var other = obj as MatchPlayer;
			return other != null && object.Equals(Player, other.Player);
		}
		
		static IEnumerable<PlayerRankData> Match1(int sid, int rankFrom, int rankTo, RankType rankType)
		{
			var rankings = PRankServer.Alloc(sid).Rankings[rankType].RankList;
			// The range is half-open: rank 5 matches [5,6) but not [4,5).
			return rankings.Where(r => r.rank >= rankFrom && r.rank < rankTo);
		}
		
		static IEnumerable<PlayerRankData> Match2(int sid, int fightFrom, int fightTo, RankType rankType)
		{
			var rankings = PRankServer.Alloc(sid).Rankings[rankType].RankList;
			return rankings.Where(r => r.info.fight >= fightFrom && r.info.fight < fightTo);
		}
		
		public static List<PlayerRankData> Match(int sid, long playerKey, RankType rankType)
		{
			var rankings = PRankServer.Alloc(sid).Rankings[rankType].RankList;
			
			int index = rankings.FindIndex(r => r.info.id == playerKey);
			if (index == -1)
			{
				EasyGame.Log.Error("Match:no self");
				return new List<PlayerRankData>();
			}
			
			var self = rankings[index];
			int selfRank = self.rank;
			int selfFight = self.info.fight;
			
			int rankFrom = (int)(GameTables.Constant.pvpRankFrom1 * selfRank);
			rankFrom = Math.Max(1, rankFrom);
			int rankTo = (int)(GameTables.Constant.pvpRankTo1 * selfRank);
			// Keeps the band non-empty; e.g. if both factors truncate to 1, rankTo becomes 2 and
			// the band holds rank 1 only.
			rankTo = Math.Max(rankTo, rankFrom+1);
			
			var hashSet = new HashSet<MatchPlayer>();
			foreach(var mp in Match1(sid, rankFrom, rankTo, rankType).Select(p => new MatchPlayer(1, p)))
				hashSet.Add(mp);
			
			rankFrom = (int)(GameTables.Constant.pvpRankFrom2 * selfRank);
			// The second band starts no lower than where the first ended, so the two rank bands
			// never overlap.
			rankFrom = Math.Max(rankFrom, rankTo);
			rankTo = (int)(GameTables.Constant.pvpRankTo2 * selfRank);
			rankTo = Math.Max(rankTo, rankFrom+1);
			
			foreach(var mp in Match1(sid, rankFrom, rankTo, rankType).Select(p => new MatchPlayer(2, p)))
				hashSet.Add(mp);
			
			int fightFrom = (int)(GameTables.Constant.pvpFightFrom1 * selfFight);
			int fightTo = (int)(GameTables.Constant.pvpFightTo1 * selfFight);
			
			foreach(var mp in Match2(sid, fightFrom, fightTo, rankType).Select(p => new MatchPlayer(3, p)))
				hashSet.Add(mp);
			
			fightFrom = (int)(GameTables.Constant.pvpFightFrom2 * selfFight);
			fightTo = (int)(GameTables.Constant.pvpFightTo2 * selfFight);
			
			foreach(var mp in Match2(sid, fightFrom, fightTo, rankType).Select(p => new MatchPlayer(4, p)))
				hashSet.Add(mp);
			
			// The tag given here does not matter, since Equals ignores ID; this removes the player
			// from their own candidates.
			hashSet.Remove(new MatchPlayer(1,self));
			
			var enemies = hashSet.ToArray();
			enemies.Shuffle(new Random(Environment.TickCount));
			
			var result = new HashSet<MatchPlayer>();
			
			var p1000 = enemies.FirstOrDefault(p => p.ID == 1);
			if(p1000 != null)
				result.Add(p1000);
			
			var p3000 = enemies.FirstOrDefault(p => p.ID == 3);
			if(p3000 != null)
				result.Add(p3000);
			else
			{
				var p2000 = enemies.FirstOrDefault(p => p.ID == 2);
				if(p2000 != null)
					result.Add(p2000);
			}
			
			bool succ = false;
			for(int k=0; k<enemies.Length; k++)
			{
				if(enemies[k].ID == 2){
					// Only band-2 players whose fight is within 80% to 120% of the player's own
					// can fill this slot.
					if(enemies[k].Player.info.fight >= 0.8f * selfFight && enemies[k].Player.info.fight <= 1.2f * selfFight)
					{
						// Add returns false for someone already chosen, so the scan moves on to
						// the next candidate.
						if(result.Add(enemies[k]))
						{
							succ = true;
							break;
						}
					}
				}
			}
			
			if(!succ)
			{
				var p2000 = enemies.FirstOrDefault(p => p.ID == 4);
				if(p2000 != null)
					result.Add(p2000);
			}
			
			// Tops up from the shuffled pool, but only when at least one opponent was already
			// chosen.
			if(result.Count < 3)
			{
				if(result.Count == 0)
				{
				}
				else
				foreach(var enemy in enemies)
				{
					if(result.Add(enemy))
					{
						if(result.Count >= 3)
							break;
					}
				}
			}
			
			return result.Select(p => p.Player).ToList();
		}
	}
}
