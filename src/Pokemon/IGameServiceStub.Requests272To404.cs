/*
 * Server-side request handlers for part of IGameService. Each method decodes its arguments from
 * the request reader, calls the matching method on _handler with the session's player, and builds
 * a reply in a fresh BinaryStreamWriter that is then sent on the session's connection. Every reply
 * begins with a 1. On success the method then writes 0 and the handler's result; a
 * ServiceException goes back with its own code and message, and any other exception with code -1
 * and a fixed generic text. Most handlers also report to the optional SuccessLog and ExceptionLog
 * hooks, and every handler records its elapsed time in PerfStatistic before sending. The last
 * three handlers are async void and send their reply only after the awaited handler task finishes.
 */
using System;
using System.Collections.Generic;
using EasyGame;

namespace Pokemon
{
    /// <summary>
    /// IGameService客户端代理
    /// auto generated. don't change it.
    /// </summary>
    public partial class IGameServiceStub : StubBase
    {

		// 领取49元豪礼
        private void GetDailyRechargeGiftReward_272(ISession __session, BinaryStreamReader __reader)
        {
            // The timer starts before argument decoding, so the figure given to PerfStatistic
            // covers decoding, the handler call and building the reply, but not the network write
            // at the end.
            TimeCounter __timer = TimeCounter.BeginNew();
            // Each request gets a new writer, so no reply buffer is shared between calls or
            // sessions.
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int id;
            // Arguments are read before the try block, so a failure while decoding the request
            // escapes this method and no reply is written for it.
            __reader.Read(out id);
            // The debug line is written before the handler runs, so a request that later fails
            // still shows its decoded arguments in the log.
            Log.Debug("Request({0}): GetDailyRechargeGiftReward id={1}", __session.ID, id);
            // The leading 1 is written before the outcome is known. Both the success path and
            // WriteErrorReply append after it, so every reply from this method starts with it.
            __output.Write(1);

            try {
                // The `as` cast gives null instead of throwing when the session object is not a
                // PokemonPlayer. In that case the handler receives a null player and has to deal
                // with it.
                var __ret = _handler.GetDailyRechargeGiftReward(__session.GetSession() as PokemonPlayer, id);
                // SuccessLog is optional, and with no subscriber the null-conditional call does
                // nothing. It gets the arguments as an anonymous object keyed by parameter name,
                // plus the result. It runs inside the try, so an exception thrown by a subscriber
                // is caught below and the client gets an error reply.
                SuccessLog?.Invoke(__session.GetSession(), "领取49元豪礼", new
                {
                    id = id
                }, __ret);
                // The 0 is written only on this path, after the handler and SuccessLog have
                // returned, and it comes just before the serialized result.
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                // The result is serialized by whichever Write overload fits the handler's return
                // type.
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                // ServiceException is the expected failure path. It is logged only at debug level,
                // and its own code and message go back to the client.
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                // When the handler throws, neither the 0 nor a result has been written yet, so the
                // error reply follows the leading 1 directly.
                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                // Any other exception is logged as an error with its stack trace. The client gets
                // only code -1 and a fixed text, so internal exception messages are not passed to
                // it.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
                // ExceptionLog gets the decoded arguments as a positional array in read order, not
                // the named object that SuccessLog receives.
                ExceptionLog?.Invoke(__session.GetSession(), "领取49元豪礼", new object[]
                {
                    id
                }, e);
            }

            // This runs on success and on both failure paths, keyed by service and method name.
            // The timer's elapsed value is narrowed to int.
            PerfStatistic.AddItem("IGameService.GetDailyRechargeGiftReward", (int)__timer.End());

            // Only the bytes up to the writer's current position are sent, because the underlying
            // buffer can be longer than the reply.
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 领取开服冲冲冲
        private void GetPlayerLvReachGift_273(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int id;
            // The request is a single int id, with the same reply flow as
            // GetDailyRechargeGiftReward_272; only the handler method and the log labels differ.
            __reader.Read(out id);
            Log.Debug("Request({0}): GetPlayerLvReachGift id={1}", __session.ID, id);
            __output.Write(1);

            try {
                var __ret = _handler.GetPlayerLvReachGift(__session.GetSession() as PokemonPlayer, id);
                SuccessLog?.Invoke(__session.GetSession(), "领取开服冲冲冲", new
                {
                    id = id
                }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
                // The label passed to ExceptionLog is the same text used for SuccessLog above, so
                // both hooks see one name for this request.
                ExceptionLog?.Invoke(__session.GetSession(), "领取开服冲冲冲", new object[]
                {
                    id
                }, e);
            }

            PerfStatistic.AddItem("IGameService.GetPlayerLvReachGift", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 购买财神兔兔
        private void GetMammonRabbitGift_274(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int id;
            // Decoding and reply framing match the handlers above. All game logic for this request
            // sits in _handler.GetMammonRabbitGift.
            __reader.Read(out id);
            Log.Debug("Request({0}): GetMammonRabbitGift id={1}", __session.ID, id);
            __output.Write(1);

            try {
                var __ret = _handler.GetMammonRabbitGift(__session.GetSession() as PokemonPlayer, id);
                SuccessLog?.Invoke(__session.GetSession(), "购买财神兔兔", new
                {
                    id = id
                }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "购买财神兔兔", new object[]
                {
                    id
                }, e);
            }

            PerfStatistic.AddItem("IGameService.GetMammonRabbitGift", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 碎片互换
        private void SwapDebris_275(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int id;
            __reader.Read(out id);
            int index;
            // Two ints are read, id first and then index. The reads carry no field names, so a
            // client that writes them in the other order would have each value silently passed as
            // the other.
            __reader.Read(out index);
            Log.Debug("Request({0}): SwapDebris id={1}, index={2}", __session.ID, id, index);
            __output.Write(1);

            try {
                var __ret = _handler.SwapDebris(__session.GetSession() as PokemonPlayer, id, index);
                SuccessLog?.Invoke(__session.GetSession(), "碎片互换", new
                {
                    id = id,
                    index = index
                }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
                // Both decoded values appear in ExceptionLog's array in the order they were read.
                ExceptionLog?.Invoke(__session.GetSession(), "碎片互换", new object[]
                {
                    id,
                    index
                }, e);
            }

            PerfStatistic.AddItem("IGameService.SwapDebris", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 道具回收经验
        private void RecoverPlayerItem_276(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            List<Item> items;
            // The Item list comes from the reader's List<Item> overload. The same list reference
            // is logged and passed to the handler, so an empty or very long list reaches it
            // unchanged.
            __reader.Read(out items);
            // Unlike the int arguments elsewhere, the list is wrapped in Log.FormatObjectLazy for
            // the debug line.
            Log.Debug("Request({0}): RecoverPlayerItem items={1}", __session.ID, Log.FormatObjectLazy(items));
            __output.Write(1);

            try {
                var __ret = _handler.RecoverPlayerItem(__session.GetSession() as PokemonPlayer, items);
                SuccessLog?.Invoke(__session.GetSession(), "道具回收经验", new
                {
                    items = items
                }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "道具回收经验", new object[]
                {
                    items
                }, e);
            }

            PerfStatistic.AddItem("IGameService.RecoverPlayerItem", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 系属性升级
        private void UpgradePetTypeAttributeLv_277(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int id;
            __reader.Read(out id);
            bool useItem;
            // A bool follows the int id. The client must send it second; its wire form is up to
            // BinaryStreamReader.
            __reader.Read(out useItem);
            Log.Debug("Request({0}): UpgradePetTypeAttributeLv id={1}, useItem={2}", __session.ID, id, useItem);
            __output.Write(1);

            try {
                // id and useItem are passed straight through, and this method makes no range or
                // consistency checks on them.
                var __ret = _handler.UpgradePetTypeAttributeLv(__session.GetSession() as PokemonPlayer, id, useItem);
                SuccessLog?.Invoke(__session.GetSession(), "系属性升级", new
                {
                    id = id,
                    useItem = useItem
                }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "系属性升级", new object[]
                {
                    id,
                    useItem
                }, e);
            }

            PerfStatistic.AddItem("IGameService.UpgradePetTypeAttributeLv", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 设置助阵
        private void SetHelp_278(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int slot;
            // Here slot is read before id, the reverse of the id-first order in SwapDebris_275.
            // Each request keeps its own order, so a client that mixes them up would have its slot
            // value used as id.
            __reader.Read(out slot);
            int id;
            __reader.Read(out id);
            Log.Debug("Request({0}): SetHelp slot={1}, id={2}", __session.ID, slot, id);
            __output.Write(1);

            try {
                var __ret = _handler.SetHelp(__session.GetSession() as PokemonPlayer, slot, id);
                SuccessLog?.Invoke(__session.GetSession(), "设置助阵", new
                {
                    slot = slot,
                    id = id
                }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "设置助阵", new object[]
                {
                    slot,
                    id
                }, e);
            }

            PerfStatistic.AddItem("IGameService.SetHelp", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 集字活动兑换
        private void GetCollentReward_279(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int id;
            __reader.Read(out id);
            Log.Debug("Request({0}): GetCollentReward id={1}", __session.ID, id);
            __output.Write(1);

            try {
                // The single id is forwarded as read; whether it names a valid exchange entry is
                // for the handler to decide.
                var __ret = _handler.GetCollentReward(__session.GetSession() as PokemonPlayer, id);
                SuccessLog?.Invoke(__session.GetSession(), "集字活动兑换", new
                {
                    id = id
                }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "集字活动兑换", new object[]
                {
                    id
                }, e);
            }

            PerfStatistic.AddItem("IGameService.GetCollentReward", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Takes no arguments, so nothing is read from __reader. Unlike the handlers above, it
        /// reports to neither SuccessLog nor ExceptionLog, so only the debug and error logs and the
        /// perf entry record it.
        /// </summary>
        private void GetOnlineReward_280(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            Log.Debug("Request({0}): GetOnlineReward ", __session.ID);
            __output.Write(1);

            try {
                var __ret = _handler.GetOnlineReward(__session.GetSession() as PokemonPlayer);

                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            PerfStatistic.AddItem("IGameService.GetOnlineReward", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 修改技能设置
        private void SetSkillSetting_281(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int pmId;
            // Three ints are read in the order pmId, slot, sort and passed to the handler in that
            // same order. The client must write them the same way.
            __reader.Read(out pmId);
            int slot;
            __reader.Read(out slot);
            int sort;
            __reader.Read(out sort);
            Log.Debug("Request({0}): SetSkillSetting pmId={1}, slot={2}, sort={3}", __session.ID, pmId, slot, sort);
            __output.Write(1);

            try {
                var __ret = _handler.SetSkillSetting(__session.GetSession() as PokemonPlayer, pmId, slot, sort);

                __output.Write(0);

                // The result goes to the log call directly instead of through
                // Log.FormatObjectLazy. No SuccessLog or ExceptionLog call is made for this
                // request.
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            PerfStatistic.AddItem("IGameService.SetSkillSetting", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 节日登录有礼
        private void GetFesLoginReward_282(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int days;
            // days is forwarded as received; any check that it lies in a valid range is left to
            // the handler.
            __reader.Read(out days);
            Log.Debug("Request({0}): GetFesLoginReward days={1}", __session.ID, days);
            __output.Write(1);

            try {
                var __ret = _handler.GetFesLoginReward(__session.GetSession() as PokemonPlayer, days);
                SuccessLog?.Invoke(__session.GetSession(), "登录有礼", new
                {
                    days = days
                }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "登录有礼", new object[]
                {
                    days
                }, e);
            }

            PerfStatistic.AddItem("IGameService.GetFesLoginReward", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 检查战斗宠物记录
        private void CheckBattlePms_300(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            List<PmInfoData> pms;
            // A list of PmInfoData is read first and then a PokemonStats value, so the client must
            // send them in that order. Here both are only logged and forwarded.
            __reader.Read(out pms);
            PokemonStats stats;
            __reader.Read(out stats);
            Log.Debug("Request({0}): CheckBattlePms pms={1}, stats={2}", __session.ID, Log.FormatObjectLazy(pms), Log.FormatObjectLazy(stats));
            __output.Write(1);

            try {
                var __ret = _handler.CheckBattlePms(__session.GetSession() as PokemonPlayer, pms, stats);

                __output.Write(0);

                // As in SetSkillSetting_281, the result is logged without FormatObjectLazy, and
                // this handler reports to neither SuccessLog nor ExceptionLog.
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            PerfStatistic.AddItem("IGameService.CheckBattlePms", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 获得爬塔怪物数据
        private void GetTDungeonsMonsters_301(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int dungeonId;
            // dungeonId is the only argument. The reply carries whatever GetTDungeonsMonsters
            // returns, serialized after the 0.
            __reader.Read(out dungeonId);
            Log.Debug("Request({0}): GetTDungeonsMonsters dungeonId={1}", __session.ID, dungeonId);
            __output.Write(1);

            try {
                var __ret = _handler.GetTDungeonsMonsters(__session.GetSession() as PokemonPlayer, dungeonId);

                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            PerfStatistic.AddItem("IGameService.GetTDungeonsMonsters", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
		// 获得爬塔信息
        private void GetTDungeon_302(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int dungeonId;
            // The request shape is the same as GetTDungeonsMonsters_301, a single dungeonId int.
            // It is routed to _handler.GetTDungeon and timed under its own perf key.
            __reader.Read(out dungeonId);
            Log.Debug("Request({0}): GetTDungeon dungeonId={1}", __session.ID, dungeonId);
            __output.Write(1);

            try {
                var __ret = _handler.GetTDungeon(__session.GetSession() as PokemonPlayer, dungeonId);

                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            PerfStatistic.AddItem("IGameService.GetTDungeon", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Takes no arguments, like GetOnlineReward_280: nothing is read and neither hook is
        /// called.
        /// </summary>
        private void GetRankPvPInfo_401(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            Log.Debug("Request({0}): GetRankPvPInfo ", __session.ID);
            __output.Write(1);

            try {
                var __ret = _handler.GetRankPvPInfo(__session.GetSession() as PokemonPlayer);

                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);

                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            PerfStatistic.AddItem("IGameService.GetRankPvPInfo", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// Because this is async void, the caller gets control back at the first await that does
        /// not complete at once. The reply is built and sent only after the handler task finishes.
        /// A faulted task rethrows at the await inside the try, so its exception becomes an error
        /// reply like in the synchronous handlers.
        /// </summary>
        private async void SignUpRankPvP_402(ISession __session, BinaryStreamReader __reader)
        {
            // The timer starts before the await, so the perf figure covers the whole time the
            // handler task takes, including any waiting inside it.
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            Log.Debug("Request({0}): SignUpRankPvP ", __session.ID);
            __output.Write(1);

            try {
                var __ret = await _handler.SignUpRankPvP(__session.GetSession() as PokemonPlayer);
                // An empty anonymous object is passed because this request has no arguments; the
                // hook still receives the result.
                SuccessLog?.Invoke(__session.GetSession(), "排位赛报名", new { }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                // The argument array is empty for the same reason.
                ExceptionLog?.Invoke(__session.GetSession(), "排位赛报名", new object[]
                {
                }, e);
            }

            PerfStatistic.AddItem("IGameService.SignUpRankPvP", (int)__timer.End());

            // The reply is sent only after the await, so nothing goes back to the client while
            // SignUpRankPvP is still pending.
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        private async void Classification_403(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            bool win;
            // The bool is read before the first await, so decoding finishes in the synchronous
            // part of the call, before control returns to the caller.
            __reader.Read(out win);
            Log.Debug("Request({0}): Classification win={1}", __session.ID, win);
            __output.Write(1);

            try {
                // win is passed through unchanged; what the flag changes is decided inside the
                // handler.
                var __ret = await _handler.Classification(__session.GetSession() as PokemonPlayer, win);
                SuccessLog?.Invoke(__session.GetSession(), "排位赛定级", new
                {
                    win = win
                }, __ret);
                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                // The array holds the one decoded flag, matching the named value given to
                // SuccessLog above.
                ExceptionLog?.Invoke(__session.GetSession(), "排位赛定级", new object[]
                {
                    win
                }, e);
            }

            PerfStatistic.AddItem("IGameService.Classification", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// Awaits like the two handlers above, but reports to neither SuccessLog nor ExceptionLog.
        /// Its failures show only in the logs and in the error reply.
        /// </summary>
        private async void StartRankPvP_404(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            Log.Debug("Request({0}): StartRankPvP ", __session.ID);
            __output.Write(1);

            try {
                // The awaited result is serialized after the 0 just as in the synchronous
                // handlers; only the timing of the reply differs.
                var __ret = await _handler.StartRankPvP(__session.GetSession() as PokemonPlayer);

                __output.Write(0);

                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__output, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }

            // The perf entry is added after the awaited task has completed, whether it succeeded
            // or failed.
            PerfStatistic.AddItem("IGameService.StartRankPvP", (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
    }
}
