/*
 * Runs background jobs and command handlers for the game server. A loop reloads the mute-word list
 * into PokemonPlayer every few minutes. Handlers send mail, record a recharge order, deliver
 * cross-server mails, and save or restore a player's backup. The backup side works as a pair:
 * CreatePlayerPoint writes at most one snapshot per player per day into t_restore_storage, and
 * RestorePlayerPoint copies chosen parts of a row like that back into live and stored player data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EasyGame;
using Pokemon;
using PokemonBackend;
using Backend;
using System.Threading.Tasks;

namespace Game
{
    partial class VeldaTec
    {
        /// <summary>
        /// Runs for the life of the process. Each pass replaces PokemonPlayer._muteWords with the
        /// whole table and marks rows in state 0 or 1 as state 2. If a pass throws, the error is
        /// logged, the previous list stays in place, and the loop waits for the next pass.
        /// </summary>
        async void UpdateMuteWords()
        {
            while (true)
            {
                try
                {
                    List<MuteWordData> words;
                    // With an account connection string, the update runs only when some row is
                    // still in state 0 or 1. The default-connection branch always issues the
                    // update.
                    if (!String.IsNullOrEmpty(AccountConnString))
                    {
                        words = await DatabaseMysql.QueryObjectsUseConnAsync<MuteWordData>(AccountConnString, "select * from `t_mute_words`;");
                        if (words.Count > 0 && words.Any(e => e.state == 0 || e.state == 1))
                            await DatabaseMysql.ExecuteSQLUseConnAsync(AccountConnString, "update `t_mute_words` set `state`=2 where `state`=0 or `state`=1;");
                    }
                    else
                    {
                        words = await DatabaseMysql.QueryObjectsAsync<MuteWordData>("select * from `t_mute_words`;");
                        await DatabaseMysql.ExecuteSQLAsync("update `t_mute_words` set `state`=2 where `state`=0 or `state`=1;");
                    }
                    PokemonPlayer._muteWords = words;
                }
                catch (Exception ex)
                {
                    Log.Error("UpdateMuteWords:{0}\n{1}", ex.Message, ex.StackTrace);
                }
                // Waits 5*60*1000 = 300000 units of Context.Delay between passes.
                await Context.Delay(5 * 60 * 1000);
            }
        }

        /// <summary>
        /// Mails the items string to one player. Only online players also get an immediate new-mail
        /// notification; offline players simply find the stored mail later.
        /// </summary>
        async Task OnCmdMail(int sid, int pid, string items)
        {
            Log.Info("SendMail:sid:{0},pid:{1},items:{2}", sid, pid, items);

            // Packs sid into the high 32 bits and pid into the low 32. The uint cast keeps a
            // negative pid from sign-extending over sid. For example, sid 3 and pid 7 give
            // 0x0000000300000007.
            var id = ((long)sid << 32) | (uint)pid;
            var itemlist = items.ToItemList(GameTables.itemSeparator1, GameTables.itemSeparator2);
            if (PokemonPlayer.HasPlayer(id))
            {
                var player = PokemonPlayer.GetPlayer(id);
                DataStorage.SendMail(id, "工作组人员", "开发邮件", "开发邮件", items);
                IGameNotifyProxy.OnNewMail(player.Connection);
            }
            else
            {
                var pd = await DataStorage.QueryPlayer(id);
                // A player who is neither online nor in storage gets no mail.
                if (pd == null)
                {
                    Log.Warning("SendMail:no player,sid:{0},pid:{1}", sid, pid);
                    return;
                }
                DataStorage.SendMail(id, "工作组人员", "开发邮件", "开发邮件", items);
            }
        }

        /// <summary>
        /// Records a command-line recharge for the table entry with this id. The tables are the iOS
        /// ones when _isIOS is set. The stored goodsid comes from the table, but money and
        /// adddiamond are the values passed in.
        /// </summary>
        async Task OnCmdRechargeById(int sid, int pid, int money, int adddiamond, int id)
        {
            var key = new PlayerKey(sid, pid);
            long pidLong = key;
            TRecharge tRecharge;
            if (!_isIOS) tRecharge = GameTables.GetTRechargeById(id);
            else tRecharge = GameTables.GetTRechargeIOSById(id);
            if (tRecharge == null)
            {
                Log.Error("Recharge:no recharge for money:{0}", money);
                return;
            }
            // An offline player must at least exist in storage; otherwise nothing is inserted.
            if (!PokemonPlayer.HasPlayer(pidLong))
            {
                var pd = await DataStorage.QueryPlayer(pidLong);
                if (pd == null)
                {
                    Log.Error("Recharge:no player,sid:{0},pid:{1}", sid, pid);
                    return;
                }
            }
            // The order id is "FK" plus the local time down to ten-thousandths of a second. Two
            // calls in the same tick would get the same id.
            var orderid = "FK" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
            var sql = "insert into t_player_recharge(sid,pid,platform,paysdk,orderid,customorder,goodsid,money,adddiamond,state,time) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,now());";
            await DatabaseMysql.ExecuteSQLAsync(sql, sid, pid, 0, "cmdline", orderid, orderid, tRecharge.id, money, adddiamond, 0);
            var orderItem = new OrderItem()
            {
                goodsid = tRecharge.id,
                adddiamond = adddiamond,
                money = money,
                orderid = orderid,
                pid = pid,
                sid = sid,
                platform = 0,
                state = 0,
                time = DateTime.Now
            };
            // The order is inserted with state 0, then handed on as a "recharge" broadcast with
            // "cmdline" as its source.
            OnServiceBroadcastMessage("cmdline", "recharge", JSON.Serialize(orderItem));
        }

        /// <summary>
        /// Fire-and-forget (async void), so callers cannot await it or catch its errors.
        /// </summary>
        async void SendAllCrossMails(CrossServerMailType type)
        {
            if (type == CrossServerMailType.ARENA)
            {
                //跨服争霸
                if (!Throne._isThroneCrossSever)
                {
                    for (int i = 0; i < serverIdList.Length; ++i)
                    {
                        var sid = serverIdList[i];
                        CrossServerDataStorage.RemoveMails(sid);
                    }
                    return;
                }
            }
            //普通跨服邮件
            for (int sidIndex = 0; sidIndex < serverIdList.Length; ++sidIndex)
            {
                int sid = serverIdList[sidIndex];
                var mails = await CrossServerDataStorage.GetMails(sid);
                if (mails == null || mails.Count == 0)
                    continue;
                // Each mail goes out as a system mail to the player it names. The server's queue
                // is cleared only after the loop, so a throw while sending leaves that server's
                // mails in the queue.
                foreach (var item in mails)
                {
                    var pkey = new PlayerKey(item.sid, item.pid);
                    PokemonPlayer.SendSystemMail(pkey, item.title, item.detail, item.items);
                }
                CrossServerDataStorage.RemoveMails(sid);
            }
        }

        /// <summary>
        /// Snapshots a player's info and restore extras, but only on first login. A null player or
        /// null Info is logged and ignored.
        /// </summary>
        public static async Task CreatePlayerPoint(PokemonPlayer player)
        {
            if (player == null || player.Info == null)
            {
                Log.Warning("player is null");
                return;
            }
            if (!player.IsFirstLogin())
                return;
            PlayerKey key = player.Info.id;
            var info = JSON.Serialize(player.Info.ToTPlayerInfoData(DateTime.Now, 0));
            var extra = JSON.Serialize(player.GetRestoreExtra());
            // The new id is this player's max(id)+1, or 1 for their first row. The not-exists
            // clause skips the insert if this player already has a point dated today, so at most
            // one snapshot is kept per day.
            await DatabaseMysql.ExecuteSQLAsync("insert into t_restore_storage select (select t.id from((select ifnull((max(id)+1),1) id from t_restore_storage where sid=@p0 and pid=@p1) t)),@p0,@p1,@p2,@p3,now()" +
                                            "from dual where not exists(select * from t_restore_storage where sid=@p0 and pid=@p1 and to_days(point)=to_days(now()));", key.sid, key.pid, info, extra);
        }

        /// <summary>
        /// 执行数据回档操作
        /// </summary>
        /// <param name="type">回退项:low 是回退到最低 数值为恢复备份中的信息 包括相应的列</param>
        /// <param name="callbackName">备份名 当callback为false时生效</param>
        /// <param name="callback">为false时立即备份并加上callbackName</param>
        async Task RestorePlayerPoint(RestoreDB db, String type,String callbackName,bool callback = false)//字段 任意组合
        {
            if (String.IsNullOrEmpty(type))
            {
                Log.Warning("type为空,无法完成回档!");
                return;
            }

            var key = new PlayerKey(db.sid, db.pid);
            // player is the online instance if there is one. Stored data is loaded separately
            // below.
            var player = PokemonPlayer.GetPlayerOrEmpty((long)key);

            var sql = await DataStorage.LoadPlayer(key);
            var pd = sql;
            // When callback is false, a backup of the current data under callbackName must succeed
            // first, and a failed backup aborts the restore. When callback is true, no backup is
            // made.
            bool tempbool = !callback; if (tempbool) { tempbool = !await CreateRestoreBack(pd, callbackName); }
            if(tempbool) 
            {
                Log.Error("保存玩家 sid:{0} pid:{1} 失败，已跳过该玩家的回档!",db.sid,db.pid);
                return;
            }
            // type is a list split on ';' or '|', for example "1|4" or "items;home". Empty pieces
            // are dropped, and tokens act independently, so "1|4" restores items, equips,
            // newEquips and home.
            var types = type.Split(new[] { ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
            var extraStr = JSON.Parse<ExtraPokemonSave>(db.extra);
            // "low" keeps only each pet's Data and drops the rest of its entry. Because this runs
            // first, it also shapes the units that "all" or "pms" write back.
            if (types.Contains("low"))
            { 
                var petInfo = JSON.Parse<List<PmInfo>>(extraStr.units);
                var petData = petInfo.Select(e => e.Data).ToList();
                extraStr.units = JSON.Serialize(petData);//去除宠物附加信息 只保留基础信息
            }
            // A full restore replaces every extra key listed here, the PvP records, and info. It
            // then saves and returns, so any other tokens are ignored.
            if (types.Contains("10")||types.Contains("all"))//全部回档
            {
                pd.extra["items"] = extraStr.items;
                pd.extra["units"] = extraStr.units;
                pd.extra["team"] = extraStr.team;
                pd.extra["throne"] = extraStr.throne;
                pd.extra["home"] = extraStr.home;
                pd.extra["battleProgress"] = extraStr.battleProgress;
                pd.extra["equips"] = extraStr.equips;
                pd.extra["ext"] = extraStr.ext;
                pd.extra["newEquips"] = extraStr.newEquips;
                var petPvpInfo = JSON.Parse<PvpInfo>(extraStr.pvpInfo);
                if (petPvpInfo != null)
                    DataStorage.UpdatePokemonPvPInfo(key, petPvpInfo.ToTPvPInfoData(key));//恢复pvpInfo
                else
                    Log.Warning("restore pvp is fail sid:{0} pid:{1}", key.sid, key.pid);
                var pvpInfo = JSON.Parse<PvpInfo>(extraStr.petPvpInfo);
                if (pvpInfo != null)
                    DataStorage.UpdatePokemonPetPvPInfo(key, pvpInfo.ToTPetPvPInfoData(key));//恢复petPvpInfo
                else
                    Log.Warning("restore petPvpInfo is fail sid:{0} pid:{1}", key.sid, key.pid);
                var info = JSON.Parse<PlayerInfoData>(db.info);
                pd.info = info;
                // The online player gets the same data and reloads, so the live state matches what
                // is saved below.
                if (player != null)
                {
                    player.data.info = info;
                    player.data.extra = pd.extra;
                    player._pvpInfo = petPvpInfo;
                    player._petPvpInfo = pvpInfo;
                    player.LoadData();
                }
                DataStorage.UpdatePlayerData(key, pd.info, pd.extra);
                Log.Info(string.Format("玩家: sid:{0} pid：{1} 数据回档完成!",key.sid,key.pid));
                return;
            }
            // Items restore also brings back both equipment lists.
            if (types.Contains("1") || types.Contains("items"))
            {
                pd.extra["items"] = extraStr.items;
                pd.extra["equips"] = extraStr.equips;
                pd.extra["newEquips"] = extraStr.newEquips;
            }
            if (types.Contains("2") || types.Contains("pms"))
            {
                pd.extra["units"] = extraStr.units;
                pd.extra["team"] = extraStr.team;
                pd.extra["throne"] = extraStr.throne;
                pd.extra["home"] = extraStr.home;
                pd.extra["battleProgress"] = extraStr.battleProgress;
                var petPvpInfo = JSON.Parse<PvpInfo>(extraStr.pvpInfo);
                if (petPvpInfo != null)
                    DataStorage.UpdatePokemonPvPInfo(key, petPvpInfo.ToTPvPInfoData(key));//恢复pvpInfo
                else
                    Log.Warning("restore pvp is fail sid:{0} pid:{1}", key.sid, key.pid);
                var pvpInfo = JSON.Parse<PvpInfo>(extraStr.petPvpInfo);
                if (pvpInfo != null)
                    DataStorage.UpdatePokemonPetPvPInfo(key, pvpInfo.ToTPetPvPInfoData(key));//恢复petPvpInfo
                else
                    Log.Warning("restore petPvpInfo is fail sid:{0} pid:{1}", key.sid, key.pid);
                if (player != null)
                {
                    // As in the full rollback, the live player takes the restored PvP records.
                    player._pvpInfo = petPvpInfo;
                    player._petPvpInfo = pvpInfo;
                }
            }
            // infoData stays null unless "3" or "info" is given, so the current info is kept.
            PlayerInfoData infoData = null;
            if (types.Contains("3") || types.Contains("info"))//有该字段的时候替换
            {
                infoData = JSON.Parse<PlayerInfoData>(db.info);

            }
            if (types.Contains("4") || types.Contains("home"))
            {
                pd.extra["home"] = extraStr.home;
            }
            if (types.Contains("5") || types.Contains("ext"))
            {
                pd.extra["ext"] = extraStr.ext;
            }
            // Online or not, the merged extra and chosen info are written once at the end, after
            // all the selected parts have been applied.
            pd.info = infoData ?? pd.info;
            if (player != null)
            {
                player.data.info = infoData ?? player.data.info;
                player.data.extra = pd.extra;
                player.LoadData();
            }
            DataStorage.UpdatePlayerData(key, pd.info, pd.extra);
            Log.Debug(string.Format("玩家: sid:{0} pid：{1} 数据回档完成!", key.sid, key.pid));
        }
        
    }
}
