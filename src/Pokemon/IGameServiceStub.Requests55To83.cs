/*
 * Each method here decodes one client request from a binary reader, passes it to the service
 * handler together with the caller's PokemonPlayer, and sends a reply on the session's connection.
 * All of them follow the same sequence: start a timer, read the arguments in wire order, log the
 * request, and write a leading 1. On success they then write a 0 status followed by the handler's
 * result, if there is one. Otherwise WriteErrorReply adds an error after the leading 1. A
 * ServiceException keeps its own code and message, while any other exception becomes code -1 with
 * a fixed message. The elapsed time goes to PerfStatistic under the method's name before the
 * buffer is sent, and many of the methods also report to the SuccessLog and ExceptionLog hooks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EasyGame;
using Game;
using Pokemon;

namespace Pokemon
{
    public partial class IGameServiceStub : StubBase
    {

        /// <summary>
        /// EndOnhookLegendary reads one bool and calls the handler synchronously. It reports the
        /// outcome to the client and, when hooks are attached, to SuccessLog or ExceptionLog under
        /// the same label.
        /// </summary>
        void EndOnhookLegendary_55(ISession __session, BinaryStreamReader __reader)
        {
            // The timer starts before decoding, so the PerfStatistic entry covers reading the
            // arguments, the handler call and building the reply, but not the final send.
            var __timer = TimeCounter.BeginNew();
            // A new writer is made for each request. The connection receives Buffer together with
            // Position, so the length sent is set by how far this method wrote.
            BinaryStreamWriter __output = new BinaryStreamWriter();

            bool win;
            // Arguments must be read in the same order the client wrote them. Here the payload
            // holds only the bool.
            __reader.Read(out win);

            Log.Debug("Request({0}): EndOnhookLegendary win={1}", __session.ID, win);

            // This is written before the try, so success and error replies both begin with the
            // same leading value.
            __output.Write(1);
            try
            {
                // The session object is cast to PokemonPlayer. If it is some other type, the cast
                // throws and the generic catch below turns it into a -1 reply.
                var __ret = _handler.EndOnhookLegendary(((PokemonPlayer)__session.GetSession()), win);
                                                                        // This runs before the 0 status is written. If a
                                                                        // subscribed hook throws, the handler's work has
                                                                        // already happened, but the client receives the
                                                                        // leading 1 followed by the generic -1 error.
                                                                        SuccessLog?.Invoke(__session.GetSession(), "结束挂机神兽", new {win = win}, __ret);
                // Status 0 marks success and must come before the serialized result, which the
                // client reads next.
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                // The code and message carried by the ServiceException are forwarded to the client
                // unchanged.
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                // Any other exception is logged at error level with its stack trace. The client
                // sees only code -1 and a fixed message, so the exception text stays in the server
                // log.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                                        // On failure the hook gets the arguments as a
                                                                        // positional object array, while on success it gets
                                                                        // a named anonymous object.
                                                                        ExceptionLog?.Invoke(__session.GetSession(), "结束挂机神兽", new object[] {
                                                                        win }, __e);
            }
            // This runs for both outcomes, and the elapsed value from the timer is truncated to
            // int.
            PerfStatistic.AddItem("IGameService.EndOnhookLegendary", (int)__timer.End());
            // This call is outside the try, so an exception thrown while sending is not turned
            // into an error reply by this method.
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// UpdatePreBattle takes no arguments and its handler returns nothing, so a successful
        /// reply is two ints: the leading 1, then 0. Neither SuccessLog nor ExceptionLog is invoked
        /// in this method.
        /// </summary>
        void UpdatePreBattle_56(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();


            Log.Debug("Request({0}): UpdatePreBattle ", __session.ID);

            __output.Write(1);
            try
            {
                // No result is captured, so nothing follows the 0 status on success.
                _handler.UpdatePreBattle(((PokemonPlayer)__session.GetSession()));
                __output.Write(0);
                            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                            }
            PerfStatistic.AddItem("IGameService.UpdatePreBattle", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// EndQuickBattle takes no arguments but returns the handler's result. It reports to both
        /// hooks under its own label.
        /// </summary>
        void EndQuickBattle_57(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();


            Log.Debug("Request({0}): EndQuickBattle ", __session.ID);

            __output.Write(1);
            try
            {
                var __ret = _handler.EndQuickBattle(((PokemonPlayer)__session.GetSession()));
                                                // The success hook gets an empty anonymous object
                                                // because there are no request arguments to record.
                                                SuccessLog?.Invoke(__session.GetSession(), "结束快速战斗", new {}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                // An empty array keeps the exception hook's argument
                                                // list non-null for a request that has no arguments.
                                                ExceptionLog?.Invoke(__session.GetSession(), "结束快速战斗", new object[0], __e);
            }
            PerfStatistic.AddItem("IGameService.EndQuickBattle", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// StartEngageWith reads a rival PlayerKey, calls the handler synchronously and writes back
        /// its result.
        /// </summary>
        void StartEngageWith_58(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            PlayerKey rival = default(PlayerKey);
            // The value is passed by reference, so C# requires it to be initialized before the
            // call, which is why it starts as default(PlayerKey).
            __reader.Read(ref rival);

            Log.Debug("Request({0}): StartEngageWith rival={1}", __session.ID, Log.FormatObjectLazy(rival));

            __output.Write(1);
            try
            {
                var __ret = _handler.StartEngageWith(((PokemonPlayer)__session.GetSession()), rival);
                                                                        SuccessLog?.Invoke(__session.GetSession(), "开始与对手切磋", new {rival = rival}, __ret);
                __output.Write(0);
                // The result is passed to the logger directly rather than through
                // FormatObjectLazy.
                Log.Debug("Reply({0}) {1}", __session.ID, (__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                                        ExceptionLog?.Invoke(__session.GetSession(), "开始与对手切磋", new object[] {
                                                                        rival }, __e);
            }
            PerfStatistic.AddItem("IGameService.StartEngageWith", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// This method is declared async void, so the dispatcher gets control back at the first
        /// await and cannot wait for or observe completion. The reply is sent from the continuation
        /// once the handler's task finishes.
        /// </summary>
        async void EndEngageWith_59(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            bool win;
            PlayerKey rival = default(PlayerKey);
            // On the wire the bool comes first, then the rival key. Swapping these reads would
            // misparse the request.
            __reader.Read(out win);
            __reader.Read(ref rival);

            Log.Debug("Request({0}): EndEngageWith win={1}, rival={2}", __session.ID, win, Log.FormatObjectLazy(rival));

            __output.Write(1);
            try
            {
                // An exception from the awaited task is rethrown here and caught by the same catch
                // blocks as a synchronous failure.
                var __ret = await _handler.EndEngageWith(((PokemonPlayer)__session.GetSession()), win, rival);
                                                                        SuccessLog?.Invoke(__session.GetSession(), "结束与对手切磋", new {win = win, rival = rival}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                                        ExceptionLog?.Invoke(__session.GetSession(), "结束与对手切磋", new object[] {
                                                                        win, rival }, __e);
            }
            // Because the timer spans the await, this figure includes any time the handler's task
            // took to complete asynchronously.
            PerfStatistic.AddItem("IGameService.EndEngageWith", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// StartBattle takes no arguments and writes back the handler's result. It calls neither
        /// hook, so failures show up only in the log and the error reply.
        /// </summary>
        void StartBattle_60(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();


            Log.Debug("Request({0}): StartBattle ", __session.ID);

            __output.Write(1);
            try
            {
                // The result is serialized after the 0 status, as in the other methods that return
                // a value.
                var __ret = _handler.StartBattle(((PokemonPlayer)__session.GetSession()));
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.StartBattle", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// EndSpecialBattle has the largest payload in this group: two ints, a bool and two lists,
        /// all decoded before the handler is called.
        /// </summary>
        void EndSpecialBattle_61(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int seed;
            int level;
            bool win;
            List<int> pokemons;
            List<BattleOperation> ops;
            // The five reads are in a fixed order: seed, level, win, then the int list and the
            // BattleOperation list. These reads happen before the try, so a failure while reading
            // is not turned into an error reply here.
            __reader.Read(out seed);
            __reader.Read(out level);
            __reader.Read(out win);
            __reader.Read(out pokemons);
            __reader.Read(out ops);

            Log.Debug("Request({0}): EndSpecialBattle seed={1}, level={2}, win={3}, pokemons={4}, ops={5}", __session.ID, seed, level, win, Log.FormatObjectLazy(pokemons), Log.FormatObjectLazy(ops));

            __output.Write(1);
            try
            {
                // The same list instances that were logged go to the handler and then to the
                // hooks. Any change the handler makes to them is what the hooks see.
                var __ret = _handler.EndSpecialBattle(((PokemonPlayer)__session.GetSession()), seed, level, win, pokemons, ops);
                SuccessLog?.Invoke(__session.GetSession(), "特殊副本战斗结算", new {seed = seed, level = level, win = win, pokemons = pokemons, ops = ops}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                                        ExceptionLog?.Invoke(__session.GetSession(), "特殊副本战斗结算", new object[] {
                                                                        seed, level, win, pokemons, ops }, __e);
            }
            PerfStatistic.AddItem("IGameService.EndSpecialBattle", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// BuySpecialCopyCount takes no arguments. It logs the result directly rather than through
        /// FormatObjectLazy and reports to both hooks.
        /// </summary>
        void BuySpecialCopyCount_62(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();


            Log.Debug("Request({0}): BuySpecialCopyCount ", __session.ID);

            __output.Write(1);
            try
            {
                var __ret = _handler.BuySpecialCopyCount(((PokemonPlayer)__session.GetSession()));
                                                SuccessLog?.Invoke(__session.GetSession(), "购买特殊副本战斗次数", new {}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, (__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                ExceptionLog?.Invoke(__session.GetSession(), "购买特殊副本战斗次数", new object[0], __e);
            }
            PerfStatistic.AddItem("IGameService.BuySpecialCopyCount", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// BuyTowerBattleCount has the same shape as BuySpecialCopyCount, with a different handler
        /// call, hook label and statistic name.
        /// </summary>
        void BuyTowerBattleCount_68(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();


            Log.Debug("Request({0}): BuyTowerBattleCount ", __session.ID);

            __output.Write(1);
            try
            {
                var __ret = _handler.BuyTowerBattleCount(((PokemonPlayer)__session.GetSession()));
                                                SuccessLog?.Invoke(__session.GetSession(), "购买地底挑战次数", new {}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, (__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                ExceptionLog?.Invoke(__session.GetSession(), "购买地底挑战次数", new object[0], __e);
            }
            PerfStatistic.AddItem("IGameService.BuyTowerBattleCount", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// SweepTower takes no arguments. Its result is logged through FormatObjectLazy and
        /// serialized after the 0 status, and both hooks are used.
        /// </summary>
        void SweepTower_69(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();


            Log.Debug("Request({0}): SweepTower ", __session.ID);

            __output.Write(1);
            try
            {
                var __ret = _handler.SweepTower(((PokemonPlayer)__session.GetSession()));
                                                SuccessLog?.Invoke(__session.GetSession(), "扫荡挑战模式", new {}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                ExceptionLog?.Invoke(__session.GetSession(), "扫荡挑战模式", new object[0], __e);
            }
            PerfStatistic.AddItem("IGameService.SweepTower", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// RefreshPvPMatchList is asynchronous like EndEngageWith, but it reports to neither hook.
        /// </summary>
        async void RefreshPvPMatchList_70(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            bool force;
            PvpType type;
            __reader.Read(out force);
            // The PvpType arrives as an int and is cast without a range check. A C# enum cast
            // accepts any int, so a value that matches no named member still reaches the handler.
            type = (PvpType)__reader.ReadInt();

            Log.Debug("Request({0}): RefreshPvPMatchList force={1}, type={2}", __session.ID, force, Log.FormatObjectLazy(type));

            __output.Write(1);
            try
            {
                var __ret = await _handler.RefreshPvPMatchList(((PokemonPlayer)__session.GetSession()), force, type);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.RefreshPvPMatchList", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// EndPvPBattle reads win, the rival key and the PvP type in that order and calls the
        /// handler synchronously, without calling either hook.
        /// </summary>
        void EndPvPBattle_71(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            bool win;
            PlayerKey rivalKey = default(PlayerKey);
            PvpType type;
            __reader.Read(out win);
            __reader.Read(ref rivalKey);
            // This uses the same unchecked int-to-PvpType cast as RefreshPvPMatchList, and it
            // reads after the key, so the order of the three reads must match the client's.
            type = (PvpType)__reader.ReadInt();

            Log.Debug("Request({0}): EndPvPBattle win={1}, rivalKey={2}, type={3}", __session.ID, win, Log.FormatObjectLazy(rivalKey), Log.FormatObjectLazy(type));

            __output.Write(1);
            try
            {
                var __ret = _handler.EndPvPBattle(((PokemonPlayer)__session.GetSession()), win, rivalKey, type);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.EndPvPBattle", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// GetPvPInfo awaits the handler with no arguments. Because the method is async void, the
        /// buffer is sent only after the awaited task completes.
        /// </summary>
        async void GetPvPInfo_72(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();


            Log.Debug("Request({0}): GetPvPInfo ", __session.ID);

            __output.Write(1);
            try
            {
                // The result is written only if the task completes successfully. A faulted task is
                // rethrown at this await and handled by the catch blocks.
                var __ret = await _handler.GetPvPInfo(((PokemonPlayer)__session.GetSession()));
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetPvPInfo", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// BuyPvPBattleCount reads only the PvP type, passes it to the handler, and reports the
        /// type to both hooks.
        /// </summary>
        void BuyPvPBattleCount_73(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            PvpType type;
            // This is the same unchecked int-to-PvpType cast used by the other PvP requests.
            type = (PvpType)__reader.ReadInt();

            Log.Debug("Request({0}): BuyPvPBattleCount type={1}", __session.ID, Log.FormatObjectLazy(type));

            __output.Write(1);
            try
            {
                var __ret = _handler.BuyPvPBattleCount(((PokemonPlayer)__session.GetSession()), type);
                                                                        SuccessLog?.Invoke(__session.GetSession(), "购买PVP战斗次数", new {type = type}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, (__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                                        ExceptionLog?.Invoke(__session.GetSession(), "购买PVP战斗次数", new object[] {
                                                                        type }, __e);
            }
            PerfStatistic.AddItem("IGameService.BuyPvPBattleCount", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// RefreshShop reads one int shop value and writes back the handler's result. It calls
        /// neither hook.
        /// </summary>
        void RefreshShop_80(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int shop;
            __reader.Read(out shop);

            Log.Debug("Request({0}): RefreshShop shop={1}", __session.ID, shop);

            __output.Write(1);
            try
            {
                // The shop value is passed through exactly as read, and no validation of it
                // happens in this method.
                var __ret = _handler.RefreshShop(((PokemonPlayer)__session.GetSession()), shop);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.RefreshShop", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// BuyShopItem reads the shop, item id and count in that order. None of them is
        /// range-checked here, so a zero or negative count reaches the handler unchanged.
        /// </summary>
        void BuyShopItem_81(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int shop;
            int id;
            int count;
            __reader.Read(out shop);
            __reader.Read(out id);
            __reader.Read(out count);

            Log.Debug("Request({0}): BuyShopItem shop={1}, id={2}, count={3}", __session.ID, shop, id, count);

            __output.Write(1);
            try
            {
                var __ret = _handler.BuyShopItem(((PokemonPlayer)__session.GetSession()), shop, id, count);
                                                                        // The success hook gets shop, id and count as named
                                                                        // fields, in the same order as the positional array
                                                                        // given to the exception hook.
                                                                        SuccessLog?.Invoke(__session.GetSession(), "购买商店物品", new {shop = shop, id = id, count = count}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                                        ExceptionLog?.Invoke(__session.GetSession(), "购买商店物品", new object[] {
                                                                        shop, id, count }, __e);
            }
            PerfStatistic.AddItem("IGameService.BuyShopItem", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// CallbackPokemons reads a list of ids and passes that same list to the debug log, the
        /// handler and the hooks.
        /// </summary>
        void CallbackPokemons_82(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            List<int> ids;
            // An empty list is read and forwarded like any other, and this method does not check
            // for duplicate ids.
            __reader.Read(out ids);

            Log.Debug("Request({0}): CallbackPokemons ids={1}", __session.ID, Log.FormatObjectLazy(ids));

            __output.Write(1);
            try
            {
                var __ret = _handler.CallbackPokemons(((PokemonPlayer)__session.GetSession()), ids);
                                                                        SuccessLog?.Invoke(__session.GetSession(), "回收宝可梦", new {ids = ids}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                                        ExceptionLog?.Invoke(__session.GetSession(), "回收宝可梦", new object[] {
                                                                        ids }, __e);
            }
            PerfStatistic.AddItem("IGameService.CallbackPokemons", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }

        /// <summary>
        /// ExchangePokemon reads one int id, writes back the handler's result, and reports the id
        /// to both hooks.
        /// </summary>
        void ExchangePokemon_83(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();

            int id;
            __reader.Read(out id);

            Log.Debug("Request({0}): ExchangePokemon id={1}", __session.ID, id);

            __output.Write(1);
            try
            {
                var __ret = _handler.ExchangePokemon(((PokemonPlayer)__session.GetSession()), id);
                                                                        SuccessLog?.Invoke(__session.GetSession(), "碎片兑换宝可梦", new {id = id}, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                                                                        ExceptionLog?.Invoke(__session.GetSession(), "碎片兑换宝可梦", new object[] {
                                                                        id }, __e);
            }
            PerfStatistic.AddItem("IGameService.ExchangePokemon", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
    }
}
