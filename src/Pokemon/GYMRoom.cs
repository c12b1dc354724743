using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EasyGame;
using Game;

namespace Pokemon
{
public partial class IGameServiceStub : StubBase
{
    private async void EndRankPvPWith_405(ISession __session, BinaryStreamReader __reader)
    {
        // Every handler writes the status int 1 before calling its handler. It then writes 0 and
        // the result on success, or an error reply through WriteErrorReply on failure. The reply
        // is always sent, even after an exception.
        TimeCounter __tc = TimeCounter.BeginNew();
        BinaryStreamWriter __writer = new BinaryStreamWriter();
        PlayerKey rival = default(PlayerKey);
        __reader.Read(ref rival);
        bool win;
        __reader.Read(out win);
        Log.Debug("Request({0}): EndRankPvPWith rival={1}, win={2}", __session.ID, Log.FormatObjectLazy(rival), win);

        __writer.Write((int)1);

        try
        {
            // This is an async void method, so an exception thrown before the try block has no
            // caller to catch it.
            var __retVal = await this._handler.EndRankPvPWith((PokemonPlayer)__session.GetSession(), rival, win);

            if (SuccessLog != null) SuccessLog(__session.GetSession(), "排位赛结束对战", new { rival, win }, __retVal);

            __writer.Write((int)0);
            Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__retVal));
            __writer.Write((RankPvPMemberInfo)__retVal);
        }
        catch (ServiceException __ex)
        {
            Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __ex.ErrCode, __ex.Message);
            WriteErrorReply(__writer, __ex.ErrCode, __ex.Message);
        }
        catch (Exception __ex)
        {
            Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __ex.Message, __ex.StackTrace);
            WriteErrorReply(__writer, -1, "generic service error.");
            if (ExceptionLog != null) ExceptionLog(__session.GetSession(), "排位赛结束对战", new object[] { rival, win }, __ex);
        }
        PerfStatistic.AddItem("IGameService.EndRankPvPWith", (int)__tc.End());

        __session.Connection.Write(__writer.Buffer, __writer.Position);
    }
    private async void GetTreasureBattleStart_754(ISession __session, BinaryStreamReader __reader)
    {
        TimeCounter __tc = TimeCounter.BeginNew();
        BinaryStreamWriter __writer = new BinaryStreamWriter();
        int mineTeamid;
        __reader.Read(out mineTeamid);
        int treasureId;
        __reader.Read(out treasureId);
        PlayerKey player = default(PlayerKey);
        __reader.Read(ref player);
        Log.Debug("Request({0}): GetTreasureBattleStart mineTeamid={1}, treasureId={2}, player={3}", __session.ID, mineTeamid, treasureId, Log.FormatObjectLazy(player));

        __writer.Write((int)1);

        try
        {
            var __retVal = await this._handler.GetTreasureBattleStart((PokemonPlayer)__session.GetSession(), mineTeamid, treasureId, player);

            __writer.Write((int)0);
            Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__retVal));
            __writer.Write((BattleStartRet)__retVal);
        }
        catch (ServiceException __ex)
        {
            Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __ex.ErrCode, __ex.Message);
            WriteErrorReply(__writer, __ex.ErrCode, __ex.Message);
        }
        catch (Exception __ex)
        {
            Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __ex.Message, __ex.StackTrace);
            WriteErrorReply(__writer, -1, "generic service error.");
        }
        PerfStatistic.AddItem("IGameService.GetTreasureBattleStart", (int)__tc.End());

        __session.Connection.Write(__writer.Buffer, __writer.Position);
    }
    private async void DonateOther_796(ISession __session, BinaryStreamReader __reader)
    {
        TimeCounter __tc = TimeCounter.BeginNew();
        BinaryStreamWriter __writer = new BinaryStreamWriter();
        PlayerKey playerKey = default(PlayerKey);
        __reader.Read(ref playerKey);
        Item donateItem;
        __reader.Read(out donateItem);
        Log.Debug("Request({0}): DonateOther playerKey={1}, donateItem={2}", __session.ID, Log.FormatObjectLazy(playerKey), Log.FormatObjectLazy(donateItem));

        __writer.Write((int)1);

        try
        {
            var __retVal = await this._handler.DonateOther((PokemonPlayer)__session.GetSession(), playerKey, donateItem);

            __writer.Write((int)0);
            Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__retVal));
            __writer.Write((GetMailItemRet)__retVal);
        }
        catch (ServiceException __ex)
        {
            Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __ex.ErrCode, __ex.Message);
            WriteErrorReply(__writer, __ex.ErrCode, __ex.Message);
        }
        catch (Exception __ex)
        {
            Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __ex.Message, __ex.StackTrace);
            WriteErrorReply(__writer, -1, "generic service error.");
        }
        PerfStatistic.AddItem("IGameService.DonateOther", (int)__tc.End());

        __session.Connection.Write(__writer.Buffer, __writer.Position);
    }
}

/// <summary>
/// 排位赛玩家数据
/// </summary>
public class PlayerGYMRankData
{
	public int sid;
	public int pid;
	public int v1;
	public int v2;
	public int v3;
	public int v4;
	public int v5;
	public int v6;
	public int v7;
	public int v8;
	public int v9;

    /// <summary>
    /// Builds a PlayerRank from the nine room values v1 to v9, one for each room index from 0 to 8.
    /// A slot stays null when its value is zero or negative, so callers must check for null.
    /// </summary>
    public PlayerRank ToPlayerRank(PlayerInfo info)
    {
        PlayerRank rank = new PlayerRank();
        rank.info = info;
        // The array is sized by _roomCount, but only the first nine slots are filled here. A
        // _roomCount below 9 makes the later assignments throw.
        rank.ranks = new PlayerRankData[Pokemon_GYM._roomCount];
        if(v1>0) rank.ranks[0] = new PlayerRankData(info, v1);
        if(v2>0) rank.ranks[1] = new PlayerRankData(info, v2);
        if(v3>0) rank.ranks[2] = new PlayerRankData(info, v3);
        if(v4>0) rank.ranks[3] = new PlayerRankData(info, v4);
        if(v5>0) rank.ranks[4] = new PlayerRankData(info, v5);
        if(v6>0) rank.ranks[5] = new PlayerRankData(info, v6);
        if(v7>0) rank.ranks[6] = new PlayerRankData(info, v7);
        if(v8>0) rank.ranks[7] = new PlayerRankData(info, v8);
        if(v9>0) rank.ranks[8] = new PlayerRankData(info, v9);
        return rank;
    }
}

/// <summary>
/// 排位赛房间数据
/// </summary>
public class GYMRoomData
{
	public int sid;
	public int id;
    public int psid;//占领玩家的sid
    public int ppid;//占领玩家的pid
    public int rank;//占领玩家的排名
    public string levels;//JSON of GYMRoom.levels
}

/// <summary>
/// 排位赛房间
/// </summary>
public partial class GYMRoom
{
    /// <summary>
    /// 道馆数据
    /// </summary>
    public GYMRoomData data;

	/// <summary>
	/// 玩家的排名
	/// </summary>
    public List<PlayerRankData> ranks = new List<PlayerRankData>();

    /// <summary>
    /// 道馆等级记录
    /// </summary>
    public List<int> levels = new List<int>();
		
	/// <summary>
	/// Set to true whenever ranks is replaced or grown, so that the next Sort call re-sorts; Sort
	/// clears it again once ranks are renumbered.
	/// </summary>
	public bool _dirty = true;

    /// <summary>
    /// 执行排序
    /// </summary>
	public void Sort()
	{
		if(!this._dirty) return;
		// Sorts by value, highest first, so a higher value gets a smaller rank number.
		this.ranks.Sort((PlayerRankData o1,PlayerRankData o2)=>o2.value.CompareTo(o1.value));
		int i = 0,l=this.ranks.Count;
		while(i<l) this.ranks[i].rank = ++i;	
		this._dirty = false;
	}

    /// <summary>
    /// 获取道馆玩家列表
    /// </summary>
    /// <returns></returns>
    public List<PlayerRankData> GetRankList()
    {
        this.Sort();
        return this.ranks;
    }

    /// <summary>
    /// 结算并发奖励
    /// </summary>
    public void SendOwnerReward()
    {
        string senderName = "道馆";
        string senderContent = "{0}馆主收益";
        table_道馆表 tdata = GameTables.GetTGYM(this.data.id);
        PlayerKey key = new PlayerKey(data.psid, data.ppid);
        // A key built from zero psid and ppid means nobody occupies the room, and then no mail is
        // sent.
        if(key != 0)
        {
            // ExtExp is a bonus fraction added on top of the base total: a total of 1000 with
            // ExtExp 0.2 gives 1200. The cast to int drops any fraction.
            int exp = (int)(GameTables.Constant.GYMExpTotal * (1 + tdata.ExtExp));
            int gold = (int)(GameTables.Constant.GYMGoldTotal * (1 + tdata.ExtCoin));
            // The reward string is a list of "id;amount" pairs joined by '|'. The first pair uses
            // id 11 with the experience amount, and the second uses the GYM coin id with the gold
            // amount.
            string items = string.Format("{0};{1}|{2};{3}", 11, exp, GameTables.Constant.GYMCoinId, gold);
            PokemonPlayer.SendSystemMail(key, senderName, string.Format(senderContent, tdata.Name), items);
        }
    }

    // Out of the build: nothing calls ResetRoom, and it leans on names that exist nowhere in this
    // code (serviceConfig, roomCount_down, Utils.GetRobotPlayerRank, Pokemon_GYM._owerBSeat,
    // DataList.gymRanks, a Pokemon_GYM instance). Daily room resets are Pokemon_GYM.GYMRoomReset.
#if false
    /// <summary>
    /// 刷新道馆房间
    /// </summary>
    /// <param name="roomList"></param>
    /// <param name="index"></param>
    /// <param name="roomCount"></param>
    /// <returns></returns>
    public async Task ResetRoom(List<GYMRoom> roomList, int index, int roomCount)
    {
        // Task.Delay(0) completes at once, so the rest of the method runs on the calling thread.
        await Task.Delay(0);
        int buildId = this.data.id;
        if(serviceConfig.debug)
        {
            Log.Debug("refresh gym[{0}:{1}]", this.data.sid, buildId);
        }

        //从goalcount获得最大排名，由最后一位开始，向前补充机器人
        int start = 0;
        int end = 0;
        List<PlayerRankData> list = this.ranks;
        int len = list.Count;
        start = roomCount;
        end = roomCount_down(index);
        // When there are more entries than places, robots are appended after the last real entry.
        // The robot's value comes from the last entry, and the loop stops as soon as the last
        // entry is already a robot, which is marked by a negative pid.
        if (len > start) //如果玩家命数多于坑数，那就从后面的开始补机器人
        {
            while (start > 0)
            {
                PlayerRankData data = list[len-1];
                if (data.pid < 0) break; //已经有成员为机器人...
                PlayerRank result = Utils.GetRobotPlayerRank(data.value, buildId);
                data = new PlayerRankData(result.info , result.ranks[index].value, 0);
                list.Add(data);

                start--;
                end--;
                len++;
            }
        }
        else if (len < start) //坑比命数多，补机器人
        {
            // When there are fewer entries than places, zero-value robots are added until the
            // count reaches the number of places.
            while (start > len)
            {
                PlayerRank result = Utils.GetRobotPlayerRank(0, buildId);
                list.Add(result.ranks[index]);
                end--;
                start--;
            }
        }
        // The lower bound can go negative after the loops above, so it is clamped to 1.
        if(end < 0)  //可能出现这种情况，那就从1开始
        {
            end = 1;
        }
        // Every slot above end, up to start, is replaced with a fresh zero-value robot.
        for (; start > end; --start)
        {
            PlayerRankData data = list[end + Pokemon_GYM._owerBSeat];
            PlayerRank result = Utils.GetRobotPlayerRank(0, buildId);
            data = result.ranks[index];
            list[start - 1] = data;
        }
        // The list has changed, so it is marked dirty to force a re-sort the next time it is read.
        this._dirty = true;

        GYMRoom room = this;
        //刷新数据
        DataList.gymRanks.GetOrAdd(buildId).GetOrAdd(index, i => new Pokemon_GYM(buildId, index)).ResetRoom(ref room);

    }
#endif
}
}
