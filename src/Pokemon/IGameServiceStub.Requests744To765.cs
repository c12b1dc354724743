/*
 * Decodes client requests for one game service and sends exactly one binary reply per request.
 * Each handler reads its arguments from the reader in a fixed order, logs them, writes the value 1
 * to a fresh writer, and then calls the matching method on _handler with the session's player
 * object. On success it appends 0 and, where the handler returns one, the result. A
 * ServiceException becomes an error reply carrying its own code and message, and any other
 * exception becomes code -1 with a fixed text. The handler then records its elapsed time under the
 * service method's name and writes the buffer to the session's connection.
 */
namespace Pokemon
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using EasyGame;

    public partial class IGameServiceStub : StubBase
    {

        /// <summary>
        /// Reads three ints in the order id, pmId, pmType, so the sender must write them in that
        /// order. For example, a payload carrying 2, 40, 1 calls SetThroneTeam(player, 2, 40, 1),
        /// and on success the reply is 1, 0, then the result.
        /// </summary>
        void SetThroneTeam_744(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            // Timing starts before the arguments are decoded, so the recorded figure covers
            // decoding, the handler call and reply building, but not the final connection write.
            var sw = TimeCounter.BeginNew();
            // Every call builds its own writer, so concurrent requests never share a reply buffer
            // within this method.
            var __writer = new BinaryStreamWriter();
            // The reads sit outside the try block, so an exception while decoding leaves the
            // method before any reply is sent or any timing is recorded.
            int id;
            __reader.Read(out id); int pmId;
            __reader.Read(out pmId); int pmType;
            __reader.Read(out pmType);
            // The third value is logged under the label args even though it is passed on as
            // pmType, so search the logs for it by that label.
            Log.Debug("Request({0}): SetThroneTeam id={1}, pmId={2}, args={3}", __session.ID, id, pmId, pmType);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // The session object is cast to PokemonPlayer inside the try block. A session
                // holding some other type therefore raises InvalidCastException, which is answered
                // through the generic -1 path instead of escaping the method.
                var __res = _handler.SetThroneTeam((Pokemon.PokemonPlayer)__session.GetSession(), id, pmId, pmType);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                // A ServiceException is treated as an expected refusal: it is logged only at debug
                // level, and its code and message go back to the client unchanged.
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                // The leading 1 was written before the try block, so it also stays at the front of
                // the reply on this error path.
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                // Any other exception is logged at error level with its stack trace. The client
                // receives only code -1 and a fixed text, so the internal message stays in the
                // server log.
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            // This runs after the try/catch, so failed calls are timed under the same key as
            // successful ones. The elapsed value is truncated to int.
            PerfStatistic.AddItem("IGameService.SetThroneTeam", (int)sw.End());
            // Position is passed as the length, so only the bytes written so far are sent, however
            // large Buffer itself is.
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and leaves the reader untouched, so the handler's only input is the
        /// session's player.
        /// </summary>
        void GetMapInfo_746(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetMapInfo ", __session.ID);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // The result is serialized by whichever Write overload matches its static type, so
                // changing GetMapInfo's return type changes the reply's wire format.
                var __res = _handler.GetMapInfo((Pokemon.PokemonPlayer)__session.GetSession());
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                // Same error contract as the other handlers here: the code and message from the
                // handler reach the client as given.
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            // The statistics key is the service-level name IGameService.GetMapInfo, not this
            // method's name, so timings group by the called service method.
            PerfStatistic.AddItem("IGameService.GetMapInfo", (int)sw.End());
            // The reply goes out on the same connection the request arrived on, once per call, on
            // both the success and the error path.
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads nowId and then deviousId. For example, a payload carrying 7 then 6 calls
        /// RecordMapData(player, 7, 6). If the sender wrote them the other way round, the two ids
        /// would be swapped without any error.
        /// </summary>
        void RecordMapData_747(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int nowId;
            __reader.Read(out nowId); int deviousId;
            __reader.Read(out deviousId);
            Log.Debug("Request({0}): RecordMapData nowId={1}, deviousId={2}", __session.ID, nowId, deviousId);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // Both ids are forwarded without range checks in this layer, so any validation is
                // left to RecordMapData.
                var __res = _handler.RecordMapData((Pokemon.PokemonPlayer)__session.GetSession(), nowId, deviousId);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                // Because 1 is already written, the error reply produced here follows it in the
                // buffer rather than replacing it.
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            // Timing is still recorded when RecordMapData throws, so slow failures show up in the
            // same statistic.
            PerfStatistic.AddItem("IGameService.RecordMapData", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments, so the request payload after dispatch is expected to be empty for
        /// this call.
        /// </summary>
        void MapSpeed_748(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): MapSpeed ", __session.ID);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // The player is the only input, so repeated requests from the same session reach
                // MapSpeed with identical arguments.
                var __res = _handler.MapSpeed((Pokemon.PokemonPlayer)__session.GetSession());
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                // The fixed text and -1 are the same for every unexpected exception, so the client
                // cannot tell different internal failures apart.
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.MapSpeed", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads one int id. For example, a payload carrying 12 calls OnCatchDiscardPm(player, 12).
        /// </summary>
        void OnCatchDiscardPm_749(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int id;
            __reader.Read(out id);
            Log.Debug("Request({0}): OnCatchDiscardPm id={1}", __session.ID, id);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // The reply is written only after OnCatchDiscardPm returns, so a partly finished
                // call that throws never sends 0 or a result.
                var __res = _handler.OnCatchDiscardPm((Pokemon.PokemonPlayer)__session.GetSession(), id);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                // An error reply here carries no result value, so clients must check the value
                // after the leading 1 before reading a result.
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.OnCatchDiscardPm", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// The wire order is int pmId, float life, int itemId. The float sits between the two ints,
        /// so a sender that wrote the ints together would corrupt every field after pmId.
        /// </summary>
        void OnCatchSuccess_750(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int pmId;
            __reader.Read(out pmId); float life;
            __reader.Read(out life); int itemId;
            __reader.Read(out itemId);
            // life is logged as a float exactly as decoded, which makes it possible to check what
            // the client sent before any handler logic runs.
            Log.Debug("Request({0}): OnCatchSuccess pmId={1}, life={2}, itemId={3}", __session.ID, pmId, life, itemId);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // life is forwarded unchanged as a float. Nothing in this method rounds or bounds
                // it.
                var __res = _handler.OnCatchSuccess((Pokemon.PokemonPlayer)__session.GetSession(), pmId, life, itemId);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            // Timed under IGameService.OnCatchSuccess whatever the outcome, including
            // ServiceException refusals.
            PerfStatistic.AddItem("IGameService.OnCatchSuccess", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads a single int id and forwards it to GetGashapon unchanged.
        /// </summary>
        void GetGashapon_751(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int id;
            __reader.Read(out id);
            Log.Debug("Request({0}): GetGashapon id={1}", __session.ID, id);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // A null or non-PokemonPlayer session object is not checked here. A wrong type
                // fails the cast and takes the generic error path.
                var __res = _handler.GetGashapon((Pokemon.PokemonPlayer)__session.GetSession(), id);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetGashapon", (int)sw.End());
            // Sent after timing is recorded, so network write time is not part of the statistic.
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and calls OpenElfCenter with only the player.
        /// </summary>
        void OpenElfCenter_752(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): OpenElfCenter ", __session.ID);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // The result written after 0 uses the Write overload for OpenElfCenter's return
                // type, which the client must decode to match.
                var __res = _handler.OpenElfCenter((Pokemon.PokemonPlayer)__session.GetSession());
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.OpenElfCenter", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads one int id. For example, 3 on the wire leads to GetElfCenterReward(player, 3).
        /// </summary>
        void GetElfCenterReward_753(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int id;
            __reader.Read(out id);
            Log.Debug("Request({0}): GetElfCenterReward id={1}", __session.ID, id);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // id goes to the handler exactly as read, so any check that it refers to an
                // existing reward happens inside GetElfCenterReward.
                var __res = _handler.GetElfCenterReward((Pokemon.PokemonPlayer)__session.GetSession(), id);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetElfCenterReward", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and only queries through GetTreasurePlayerInfo with the session's
        /// player.
        /// </summary>
        void GetTreasurePlayerInfo_755(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetTreasurePlayerInfo ", __session.ID);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // Whatever GetTreasurePlayerInfo returns is both logged and serialized, so a large
                // result costs twice in debug builds of the log.
                var __res = _handler.GetTreasurePlayerInfo((Pokemon.PokemonPlayer)__session.GetSession());
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetTreasurePlayerInfo", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// This handler returns no result: a successful reply is just 1 followed by 0. There is no
        /// Reply debug line, so the log shows only the request unless an exception is caught.
        /// </summary>
        void ExitTreasure_756(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): ExitTreasure ", __session.ID);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
// Nothing from this call is written to the reply, so the call matters only for what ExitTreasure
// does to the player.
_handler.ExitTreasure((Pokemon.PokemonPlayer)__session.GetSession());
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                // A client that expects nothing after 0 still has to handle the error reply that
                // can follow the leading 1.
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.ExitTreasure", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads one int type and forwards it to GetCreateShortcut.
        /// </summary>
        void GetCreateShortcut_757(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int type;
            __reader.Read(out type);
            Log.Debug("Request({0}): GetCreateShortcut type={1}", __session.ID, type);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                var __res = _handler.GetCreateShortcut((Pokemon.PokemonPlayer)__session.GetSession(), type);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, __res);
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            // Timed and sent exactly like the others, so the statistic for this call is comparable
            // with its neighbours.
            PerfStatistic.AddItem("IGameService.GetCreateShortcut", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads a single int into PmId (capital P) and forwards it to GetCatchPoKemon.
        /// </summary>
        void GetCatchPoKemon_758(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int PmId;
            __reader.Read(out PmId);
            Log.Debug("Request({0}): GetCatchPoKemon PmId={1}", __session.ID, PmId);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // The reply after 0 is whatever GetCatchPoKemon returns, serialized by its static
                // type.
                var __res = _handler.GetCatchPoKemon((Pokemon.PokemonPlayer)__session.GetSession(), PmId);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetCatchPoKemon", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// The single int is named list but is logged as id, and it is passed to UnlockTalent as
        /// one value, not as a collection.
        /// </summary>
        void UnlockTalent_759(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int list;
            __reader.Read(out list);
            Log.Debug("Request({0}): UnlockTalent id={1}", __session.ID, list);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // On success the reply is 1, 0, then UnlockTalent's result. On failure it is 1
                // followed by the error reply.
                var __res = _handler.UnlockTalent((Pokemon.PokemonPlayer)__session.GetSession(), list);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.UnlockTalent", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads an int and then a List&lt;int&gt;. The list is decoded by the reader's list
        /// overload, so its wire layout is whatever that overload expects. The int must come first.
        /// </summary>
        void UnlockLastTalent_760(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int list;
            __reader.Read(out list); List<int> pmids;
            __reader.Read(out pmids);
            // The int is logged as id even though its variable is named list, and pmids is logged
            // through FormatObjectLazy.
            Log.Debug("Request({0}): UnlockLastTalent id={1}, pmids={2}", __session.ID, list, Log.FormatObjectLazy(pmids));
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // pmids is handed to UnlockLastTalent as the same list instance the reader
                // produced. No copy is made in this method.
                var __res = _handler.UnlockLastTalent((Pokemon.PokemonPlayer)__session.GetSession(), list, pmids);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.UnlockLastTalent", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and asks GetThroneRank for data for the session's player.
        /// </summary>
        void GetThroneRank_761(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetThroneRank ", __session.ID);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // The result is written immediately after 0, so the client reads it only once it
                // has seen the success value.
                var __res = _handler.GetThroneRank((Pokemon.PokemonPlayer)__session.GetSession());
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetThroneRank", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and forwards only the player to GetAllCatchPm.
        /// </summary>
        void GetAllCatchPm_762(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetAllCatchPm ", __session.ID);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // The entire returned value is serialized in one Write call, so its size directly
                // sets the reply's length and the bytes sent.
                var __res = _handler.GetAllCatchPm((Pokemon.PokemonPlayer)__session.GetSession());
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetAllCatchPm", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads a bool and then an Int32, the same type as int. Both win and pmid are forwarded
        /// unchanged, and this method makes no decision based on win.
        /// </summary>
        void EndChallenge_763(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            bool win;
            __reader.Read(out win); Int32 pmid;
            __reader.Read(out pmid);
            Log.Debug("Request({0}): EndChallenge win={1}, pmid={2}", __session.ID, win, pmid);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // For example, win=true with pmid=9 calls EndChallenge(player, true, 9), and on
                // success the reply is 1, 0, then the result.
                var __res = _handler.EndChallenge((Pokemon.PokemonPlayer)__session.GetSession(), win, pmid);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.EndChallenge", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes only pmid. StartChallenge and EndChallenge each receive pmid from their own
        /// request, and this layer keeps no state linking the two, so any pairing between them is
        /// up to the handler.
        /// </summary>
        void StartChallenge_764(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int pmid;
            __reader.Read(out pmid);
            Log.Debug("Request({0}): StartChallenge pmid={1}", __session.ID, pmid);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                // pmid is passed through without checks, so a pmid the player does not own is
                // detected, if at all, inside StartChallenge.
                var __res = _handler.StartChallenge((Pokemon.PokemonPlayer)__session.GetSession(), pmid);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__res));
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.StartChallenge", (int)sw.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads one int teamId and forwards it to UnLockTreasureTeam.
        /// </summary>
        void UnLockTreasureTeam_765(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var sw = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            int teamId;
            __reader.Read(out teamId);
            Log.Debug("Request({0}): UnLockTreasureTeam teamId={1}", __session.ID, teamId);
            // generate function return begin
            __writer.Write(1);
            // generate function return end
            try
            {
                var __res = _handler.UnLockTreasureTeam((Pokemon.PokemonPlayer)__session.GetSession(), teamId);
                // generate normal reply begin
                __writer.Write(0);
                // generate normal reply end
                Log.Debug("Reply({0}) {1}", __session.ID, __res);
                // write normal return value.
                __writer.Write(__res);
            }
            catch (EasyGame.ServiceException __e)
            {
                Log.Debug("	Request({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__writer, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("	Request({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.UnLockTreasureTeam", (int)sw.End());
            // As in every handler here, the reply is written once, after timing, on both the
            // success path and the error path.
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

    }

}
