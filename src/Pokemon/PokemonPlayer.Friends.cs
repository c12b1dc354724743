/*
 * Manages a player's friend list, incoming friend applications and suggested friends, keeping
 * in-memory lists in step with rows in data storage. Friend applications and friend links are held
 * per player in _friendNotices and _friends. LoadFriendNotices and LoadFriends rebuild those lists
 * from storage. They read an online player's live data and query storage for anyone offline.
 * ApplyAddFriend adds this player to a target's notices, and ApointAddFriend turns one of this
 * player's received notices into a two-way friend relation. LoadCommendFriends suggests players
 * with a single SQL query.
 */
using EasyGame;
using Game;
using PokemonBackend;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Pokemon
{
	public partial class PokemonPlayer : Player
	{
		public async Task<List<PlayerInfo>> LoadFriendNotices()
		{
			// The list is replaced before any await, so every return path hands back this same new
			// field instance, and any notices loaded earlier are dropped.
			this._friendNotices = new List<PlayerInfo>();
			List<PlayerInfo> friendNotices;
			if (this.Info == null)
			{
				friendNotices = this._friendNotices;
			}
			else
			{
				List<FriendNoticeData> friendNoticeDatas = await VeldaTec.DataStorage.LoadFriendNotices((long)base.Key);
				if (friendNoticeDatas == null || friendNoticeDatas.Count == 0)
				{
					friendNotices = this._friendNotices;
				}
				else
				{
					for (int i = 0; i < friendNoticeDatas.Count; i++)
					{
						PokemonBackend.FriendNoticeData data = friendNoticeDatas[i];
						// Packs the stored server id into the high 32 bits and the player id into
						// the low 32 bits. The uint cast keeps a negative id from sign-extending
						// over the server bits. For example, fsid 3 and fpid 7 give (3 << 32) | 7
						// = 12884901895.
						long hash = (long)data.fsid << 32 | (long)((uint)data.fpid);
						// An online applicant supplies its live Info, so storage is queried only
						// for players who are not loaded.
						if (PokemonPlayer.HasPlayer(hash))
						{
							PokemonPlayer player = PokemonPlayer.GetPlayer(hash);
							this._friendNotices.Add(player.Info);
						}
						else
						{
							Backend.PlayerData data2 = await VeldaTec.DataStorage.QueryPlayer(hash, null);
							if (data2 == null)
							{
								Log.Error("LoadFriendNotices:player not exist:fsid:{0},fpid:{1}", new object[]
								{
									data.fsid,
									data.fpid
								});
								// A notice whose applicant no longer exists is logged and removed
								// from storage, and it is left out of the returned list.
								VeldaTec.DataStorage.DeleteFriendNotice((long)base.Key, hash);
							}
							else
							{
								this._friendNotices.Add(data2.info.ToPayerInfo(hash));
							}
						}
					}
					friendNotices = this._friendNotices;
				}
			}
			return friendNotices;
		}

		/// <summary>
		/// Returns true when an application now exists or is not needed because the two are already
		/// linked either way. Returns false for self, robots, other servers, a full own friend list
		/// or an unknown target.
		/// </summary>
		public async Task<bool> ApplyAddFriend(PlayerKey fkey)
		{
			long ftargetKey = (long)fkey;
			bool result;
			if ((long)base.Key == ftargetKey)
			{
				Log.Warning("ApplyAddFriend:不能申请添加自己");
				result = false;
			}
			else
			{
				// A pid of zero or below marks a robot, matching the pid>0 filter in
				// LoadCommendFriends.
				if (fkey.pid <= 0)
				{
					Log.Warning("ApplyAddFriend:不能申请添加机器人");
					result = false;
				}
				else
				{
					if (!VeldaTec.serverIdList.Contains(fkey.sid))
					{
						Log.Warning("ApplyAddFriend:sid:{0},pid:{1} 跨区添加好友 fsid:{2},fpid:{3}", new object[]
						{
							base.Key.sid,
							base.Key.pid,
							fkey.sid,
							fkey.pid
						});
						result = false;
					}
					else
					{
						// _friendNotices holds applications this player has received, so a match
						// means the target has already applied to us, and this counts as success.
						int index = this._friendNotices.FindIndex((PlayerInfo i) => i.key.sid == fkey.sid && i.key.pid == fkey.pid);
						if (index != -1)
						{
							Log.Warning("ApplyAddFriend:已经收到对方的申请添加");
							result = true;
						}
						else
						{
							index = this._friends.FindIndex((FriendInfo i) => i.key.sid == fkey.sid && i.key.pid == fkey.pid);
							if (index != -1)
							{
								Log.Warning("ApplyAddFriend:已经是自己的好友");
								result = true;
							}
							else
							{
								// The cap is checked only against this player's own list here. The
								// target's cap is checked later, when the application is accepted
								// in ApointAddFriend.
								if (this._friends.Count >= GameTables.Constant.maxFriend)
								{
									Log.Warning("ApplyAddFriend:清理好友后再申请添加");
									result = false;
								}
								else
								{
									PokemonPlayer fplayer = null;
									if (PokemonPlayer.HasPlayer(ftargetKey))
									{
										fplayer = PokemonPlayer.GetPlayer(ftargetKey);
										// Looks for an earlier application from us in the online
										// target's received notices, so that a repeat call does
										// not add a duplicate.
										index = fplayer._friendNotices.FindIndex((PlayerInfo i) => i.key.sid == base.Key.sid && i.key.pid == base.Key.pid);
										if (index != -1)
										{
											result = true;
										}
										else
										{
											index = fplayer._friends.FindLastIndex((FriendInfo i) => i.key.sid == base.Key.sid && i.key.pid == base.Key.pid);
											if (index != -1)
											{
												result = true;
											}
											else
											{
												// The online target gets our Info in memory at once
												// and is notified on its connection. The stored
												// notice below is keyed with the target first and
												// the applicant second.
												fplayer._friendNotices.Add(this.Info);
												IGameNotifyProxy.OnNewApplyFriendNotice(fplayer.Connection);
												// Quest progress counts only new applications. Both
												// duplicate branches return before reaching this
												// point.
												this._questProgress.wApplyFriend++;
												this.UpdateQuestProgress(QuestCategory.Record, false, true);
												this.UpdateQuestProgress(true);
												VeldaTec.DataStorage.AddFriendNotice(new FriendNoticeData(fkey.sid, fkey.pid, this.Key.sid, this.Key.pid, DateTime.Now));
												result = true;
											}
										}
									}
									else
									{
										Backend.PlayerData data = await VeldaTec.DataStorage.QueryPlayer(ftargetKey, null);
										if (data == null)
										{
											result = false;
										}
										else
										{
											// For an offline target, duplicates are found only in
											// its stored notices, and its stored friend relations
											// are not checked on this path.
											List<FriendNoticeData> notices = await VeldaTec.DataStorage.LoadFriendNotices(ftargetKey);
											if (notices.FirstOrDefault((FriendNoticeData n) => n.fsid == this.Key.sid && n.fpid == this.Key.pid) != null)
											{
												result = true;
											}
											else
											{
												this._questProgress.wApplyFriend++;
												this.UpdateQuestProgress(QuestCategory.Record, false, true);
												this.UpdateQuestProgress(true);
												VeldaTec.DataStorage.AddFriendNotice(new FriendNoticeData(fkey.sid, fkey.pid, this.Key.sid, this.Key.pid, DateTime.Now));
												result = true;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Accepts a received application from fkey. Returns the new FriendInfo, the existing one
		/// if the two are already friends, or null if a cap is hit, there is no matching notice, or
		/// the target no longer exists.
		/// </summary>
		public async Task<FriendInfo> ApointAddFriend(PlayerKey fkey)
		{
			FriendInfo result;
			if (this._friends.Count >= GameTables.Constant.maxFriend)
			{
				Log.Warning("ApointAddFriend:max friend count");
				result = null;
			}
			else
			{
				int friendIndex = this._friends.FindIndex((FriendInfo i) => i.key == fkey);
				if (friendIndex != -1)
				{
					Log.Warning("ApointAddFriend:is aready friends");
					result = this._friends[friendIndex];
				}
				else
				{
					int fnoticeIndex = this._friendNotices.FindIndex((PlayerInfo i) => i.key == fkey);
					if (fnoticeIndex == -1)
					{
						// Friendship can only be formed from an application held in this player's
						// notices.
						result = null;
					}
					else
					{
						long hashKey = (long)fkey;
						FriendInfo friendAdded = null;
						PokemonPlayer fplayer = null;
						if (PokemonPlayer.HasPlayer(hashKey))
						{
							fplayer = PokemonPlayer.GetPlayer(hashKey);
							if (fplayer._friends.Count >= GameTables.Constant.maxFriend)
							{
								Log.Warning("ApointAddFriend:target max friend count");
								return null;
							}
							else
							{
								// The online target receives a FriendInfo describing us.
								// friendAdded is then reassigned to describe the target, and that
								// is the entry added to our own list.
								friendAdded = new FriendInfo(this.Info, this.GetAssistPmData());
								fplayer._friends.Add(friendAdded);
								friendAdded = new FriendInfo(fplayer.Info, fplayer.GetAssistPmData());
							}
						}
						else
						{
							List<FriendRelationData> relations = await VeldaTec.DataStorage.LoadFriendRelations(hashKey);
							// For an offline target, the number of stored relations stands in for
							// its friend count when checking the cap.
							if (relations != null && relations.Count >= GameTables.Constant.maxFriend)
							{
								Log.Warning("ApointAddFriend:target max friend count");
								return null;
							}
							else
							{
								// The extra fields requested here are the team, units and
								// equipment that are needed to build the friend's assist data
								// below.
								Backend.PlayerData data = await VeldaTec.DataStorage.QueryPlayer(hashKey, new string[]
								{
									PokemonPlayer.TEAM,
									PokemonPlayer.UNITS,
									PokemonPlayer.NEWEQUIPS
								});
								if (data == null)
								{
									Log.Error("ApointAddFriend:player not exist:sid:{0},pid:{1}", new object[]
									{
										fkey.sid,
										fkey.pid
									});
									// The stale notice is removed both in memory and in storage,
									// so it will not be offered again.
									this._friendNotices.RemoveAt(fnoticeIndex);
									VeldaTec.DataStorage.DeleteFriendNotice((long)base.Key, hashKey);
									return null;
								}
								else
								{
									PlayerInfo pinfo = data.info.ToPayerInfo(hashKey);
									TeamConfig pteam = JSON.Parse<TeamConfig>(data.extra[PokemonPlayer.TEAM]);
									List<PetData> punits = JSON.Parse<List<PetData>>(data.extra[PokemonPlayer.UNITS]);
									List<NewEquipInfo> pnewEquips = JSON.Parse<List<NewEquipInfo>>(data.extra[PokemonPlayer.NEWEQUIPS]);
									PmInfoData passist = PokemonPlayer.GetAssistPmData(pteam.assist, punits, pnewEquips);
									friendAdded = new FriendInfo(pinfo, passist);
								}
							}
						}
						this._friends.Add(friendAdded);
						FriendRelationData r = new FriendRelationData(base.Key.sid, base.Key.pid, fkey.sid, fkey.pid);
						FriendRelationData rp = new FriendRelationData(fkey.sid, fkey.pid, base.Key.sid, base.Key.pid);
						// The relation is stored in both directions so that each side's
						// LoadFriends finds the other.
						VeldaTec.DataStorage.AddFriendRelation(rp);
						VeldaTec.DataStorage.AddFriendRelation(r);
						this._friendNotices.RemoveAt(fnoticeIndex);
						VeldaTec.DataStorage.DeleteFriendNotice((long)base.Key, hashKey);
						this.CheckNewTitle(TitleType.Friends, true);
						// Only an online target is notified and has its title checked. An offline
						// target's title check happens when its LoadFriends runs.
						if (fplayer != null)
						{
							IGameNotifyProxy.OnNewFriend(fplayer.Connection);
							fplayer.CheckNewTitle(TitleType.Friends, true);
						}
						result = friendAdded;
					}
				}
			}
			return result;
		}

		public async Task<List<FriendInfo>> LoadFriends()
		{
			// The list is rebuilt from storage, and the method returns this same instance.
			this._friends = new List<FriendInfo>();
			List<FriendInfo> friends;
			if (this.Info == null)
			{
				friends = this._friends;
			}
			else
			{
				List<FriendRelationData> friendRelationDatas = await VeldaTec.DataStorage.LoadFriendRelations((long)base.Key);
				if (friendRelationDatas == null || friendRelationDatas.Count == 0)
				{
					friends = this._friends;
				}
				else
				{
					for (int i = 0; i < friendRelationDatas.Count; i++)
					{
						PokemonBackend.FriendRelationData data = friendRelationDatas[i];
						long hash = (long)data.fsid << 32 | (long)((uint)data.fpid);
						PokemonPlayer fPlayer = null;
						if (PokemonPlayer.HasPlayer(hash))
						{
							fPlayer = PokemonPlayer.GetPlayer(hash);
							PmInfoData assistPmData = fPlayer.GetAssistPmData();
							this._friends.Add(new FriendInfo(fPlayer.Info, assistPmData));
						}
						else
						{
							// Offline friends are built from stored data, and their assist data is
							// derived the same way as in ApointAddFriend.
							Backend.PlayerData data2 = await VeldaTec.DataStorage.QueryPlayer(hash, new string[]
							{
								PokemonPlayer.TEAM,
								PokemonPlayer.UNITS,
								PokemonPlayer.NEWEQUIPS
							});
							if (data2 == null)
							{
								Log.Error("LoadFriends:player not exist:sid:{0},pid:{1}", new object[]
								{
									data.fsid,
									data.fpid
								});
								// A relation to a player who no longer exists is deleted only from
								// this player's side.
								VeldaTec.DataStorage.DeleteFriendRelation((long)base.Key, hash);
							}
							else
							{
								PlayerInfo pinfo = data2.info.ToPayerInfo(hash);
								TeamConfig pteam = JSON.Parse<TeamConfig>(data2.extra[PokemonPlayer.TEAM]);
								List<PetData> punits = JSON.Parse<List<PetData>>(data2.extra[PokemonPlayer.UNITS]);
								List<NewEquipInfo> pnewEquips = JSON.Parse<List<NewEquipInfo>>(data2.extra[PokemonPlayer.NEWEQUIPS]);
								PmInfoData passist = PokemonPlayer.GetAssistPmData(pteam.assist, punits, pnewEquips);
								this._friends.Add(new FriendInfo(pinfo, passist));
							}
						}
					}
					// The title check runs only when at least one relation was stored, even if
					// every one of them was dropped as missing.
					this.CheckNewTitle(TitleType.Friends, true);
					friends = this._friends;
				}
			}
			return friends;
		}

		public async Task<List<PlayerInfo>> LoadCommendFriends()
		{
			PlayerInfo pinfo = this.Info;
			// Selects real players (pid>0) on our server, excluding ourselves, who were active
			// within friendActive days and fall within a level window. It leaves out existing
			// friends and players whose notice to us exists, and puts the most recently active
			// first. The row limit is formatted into the text, while the other values are bound as
			// @p0 to @p4.
			string sql = string.Format("select * from t_player \r\nwhere pid>0 and sid=@p0 and pid<>@p1 and DATEDIFF(now(),`lastActive`)<=@p2 and level>=@p3 and level<=@p4 \r\nand not exists(select * from t_friend_relations where sid=@p0 and pid=@p1 and t_player.sid=t_friend_relations.fsid and t_player.pid=t_friend_relations.fpid) \r\nand not exists(select * from t_friend_notices where fsid=@p0 and fpid=@p1 and t_player.sid=t_friend_notices.sid and t_player.pid=t_friend_notices.pid) \r\norder by lastActive desc limit {0};", GameTables.Constant.friendCommendCount);
			List<PlayerInfoDataExt> list = await DatabaseMysql.QueryObjectsAsync<PlayerInfoDataExt>(sql, new object[]
			{
				base.Key.sid,
				base.Key.pid,
				GameTables.Constant.friendActive,
				Math.Max(GameTables.Constant.initPlayerLv, pinfo.level - GameTables.Constant.friendReduceLv),
				pinfo.level + GameTables.Constant.friendAddLv
			});
			// Each row's sid and pid are combined into the 64-bit key that ToPayerInfo expects,
			// and the result is cached in _commendFriends.
			this._commendFriends = (from e in list
			select e.ToPayerInfo((long)new Game.PlayerKey(e.sid, e.pid))).ToList<PlayerInfo>();
			return this._commendFriends;
		}
	}
}
