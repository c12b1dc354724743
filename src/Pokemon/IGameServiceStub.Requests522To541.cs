/*
 * Server-side wrappers for twenty game requests. Each method reads its arguments from a
 * BinaryStreamReader and passes them, with the session's PokemonPlayer, to the shared _handler. It
 * then serializes the outcome into a new BinaryStreamWriter and sends that to the session's
 * connection in a single write. Every reply begins with the integer 1, followed either by 0 and
 * the handler's result or by whatever WriteErrorReply emits. A ServiceException's code reaches the
 * client unchanged, while any other exception is reported as code -1 with a fixed message. Each
 * call's duration goes to PerfStatistic, and five of the methods also report to the optional
 * SuccessLog and ExceptionLog hooks.
 */
namespace Pokemon {

    using System;
    using System.Collections.Generic;
    using EasyGame;
    using Pokemon;
    public partial class IGameServiceStub: StubBase
    {

        #region 接口包装函数

        /// <summary>
        /// Takes two ints, gridId and then id, and answers with the handler's bool. It sets the
        /// pattern the other wrappers follow: decode, log, write the leading 1, run the handler
        /// inside try, emit status and payload or an error, record timing, then send.
        /// </summary>
        private void StartIncubation_522(ISession __session, BinaryStreamReader __reader)
        {
            // The timer starts before decoding, so the recorded duration covers decoding, the
            // handler, logging and serialization. It does not cover the final Connection.Write,
            // which runs after PerfStatistic.AddItem.
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            // Arguments are read in a fixed order that must match the order the sender wrote them.
            // These reads sit outside the try, so if the reader throws, this method writes no
            // reply and records no PerfStatistic entry.
            int gridId;
            __reader.Read(out gridId);
            int id;
            __reader.Read(out id);

            Log.Debug("Request({0}): StartIncubation gridId={1}, id={2}", __session.ID, gridId, id);

            // The 1 is written before the try, so it heads both the success reply and the error
            // reply.
            __writer.Write(1);
            try
            {
                // The cast to PokemonPlayer happens inside the try. A session object of another
                // type raises InvalidCastException, which the generic catch turns into code -1.
                bool __result = _handler.StartIncubation((PokemonPlayer)__session.GetSession(), gridId, id);
                // The success hook runs after the handler returns but before the 0 status is
                // written. If the hook throws, the client receives an error reply even though the
                // handler's work is already done.
                SuccessLog?.Invoke(__session.GetSession(), "开始孵化", new {gridId = gridId, id = id}, __result);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __result);
                // For example, gridId=3 and id=7 with a handler result of true produce the
                // sequence 1, 0, true on the wire.
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                // The exception's own ErrCode and Message are forwarded to the client, and the
                // failure is logged only at Debug level. An expected service error therefore
                // produces no Error-level log entry.
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                // Only failures other than ServiceException reach this branch. The client sees the
                // fixed text instead of the exception's message, while the full message and stack
                // trace go to the error log.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                // ExceptionLog receives the decoded arguments as a positional object array in read
                // order, whereas SuccessLog receives them as an anonymous object with named
                // fields.
                ExceptionLog?.Invoke(__session.GetSession(), "开始孵化", new object[] {gridId, id}, e);
            }
            PerfStatistic.AddItem("IGameService.StartIncubation", (int)tc.End());
            // Only the first Position bytes of the writer's buffer are sent, so any spare capacity
            // in Buffer never reaches the connection.
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, gridId, and returns a PmInfoData. It uses the same success and exception
        /// hooks as StartIncubation.
        /// </summary>
        private void Getpm_523(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int gridId;
            __reader.Read(out gridId);

            Log.Debug("Request({0}): Getpm gridId={1}", __session.ID, gridId);

            __writer.Write(1);
            try
            {
                PmInfoData __result = _handler.Getpm((PokemonPlayer)__session.GetSession(), gridId);
                SuccessLog?.Invoke(__session.GetSession(), "获得宝可梦", new {gridId = gridId}, __result);
                __writer.Write(0);
                // Object results are logged through Log.FormatObjectLazy, whereas plain bool and
                // int results are passed to Log.Debug directly.
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "获得宝可梦", new object[] {gridId}, e);
            }
            PerfStatistic.AddItem("IGameService.Getpm", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, id, and returns a GetTDecenniumGiftRet. It reports to both hooks under
        /// its own label, which is shared by the SuccessLog and ExceptionLog calls.
        /// </summary>
        private void GetTDecenniumGift_524(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int id;
            __reader.Read(out id);

            Log.Debug("Request({0}): GetTDecenniumGift id={1}", __session.ID, id);

            __writer.Write(1);
            try
            {
                GetTDecenniumGiftRet __result = _handler.GetTDecenniumGift((PokemonPlayer)__session.GetSession(), id);
                SuccessLog?.Invoke(__session.GetSession(), "十连福利", new {id = id}, __result);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "十连福利", new object[] {id}, e);
            }
            PerfStatistic.AddItem("IGameService.GetTDecenniumGift", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments, so the reader is left untouched. It returns an int and calls neither
        /// hook, so its failures appear only in Log.
        /// </summary>
        private void UpgradeSubway_525(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();


            Log.Debug("Request({0}): UpgradeSubway ", __session.ID);

            __writer.Write(1);
            try
            {
                int __result = _handler.UpgradeSubway((PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.UpgradeSubway", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments but still reports to both hooks. It passes an empty anonymous object
        /// to SuccessLog and an empty object array to ExceptionLog.
        /// </summary>
        private void BuyBattleSubway_526(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();


            Log.Debug("Request({0}): BuyBattleSubway ", __session.ID);

            __writer.Write(1);
            try
            {
                BuyBattleSubwayRet __result = _handler.BuyBattleSubway((PokemonPlayer)__session.GetSession());
                SuccessLog?.Invoke(__session.GetSession(), "购买战斗地铁", new {}, __result);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "购买战斗地铁", new object[] {}, e);
            }
            PerfStatistic.AddItem("IGameService.BuyBattleSubway", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, type, and passes it to the handler without checking it here. Any range
        /// rules for type are left to _handler.EndBattleSubway.
        /// </summary>
        private void EndBattleSubway_527(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int type;
            __reader.Read(out type);

            Log.Debug("Request({0}): EndBattleSubway type={1}", __session.ID, type);

            __writer.Write(1);
            try
            {
                // The handler's return type here is BattleSubwayRet, while SweepBattleSubway's
                // handler returns EndBattleSubwayRet. Code that reads either reply must expect the
                // matching type.
                BattleSubwayRet __result = _handler.EndBattleSubway((PokemonPlayer)__session.GetSession(), type);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.EndBattleSubway", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and returns an EndBattleSubwayRet. It calls no hooks, so unexpected
        /// failures are recorded only by the Log.Error call.
        /// </summary>
        private void SweepBattleSubway_528(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();


            Log.Debug("Request({0}): SweepBattleSubway ", __session.ID);

            __writer.Write(1);
            try
            {
                EndBattleSubwayRet __result = _handler.SweepBattleSubway((PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.SweepBattleSubway", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, index, and returns an Item. Like every int argument in this file, index
        /// reaches the handler exactly as decoded, with no bounds check in the wrapper.
        /// </summary>
        private void HitGoldenEggs_529(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int index;
            __reader.Read(out index);

            Log.Debug("Request({0}): HitGoldenEggs index={1}", __session.ID, index);

            __writer.Write(1);
            try
            {
                Item __result = _handler.HitGoldenEggs((PokemonPlayer)__session.GetSession(), index);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.HitGoldenEggs", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, index, and returns a GetGoldenEggsRet. Apart from the argument and result
        /// types, its flow is the same as HitGoldenEggs.
        /// </summary>
        private void GetGoldenEggs_530(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int index;
            __reader.Read(out index);

            Log.Debug("Request({0}): GetGoldenEggs index={1}", __session.ID, index);

            __writer.Write(1);
            try
            {
                GetGoldenEggsRet __result = _handler.GetGoldenEggs((PokemonPlayer)__session.GetSession(), index);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetGoldenEggs", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and returns an Item. The reply layout therefore matches
        /// HitGoldenEggs: 1, 0, then the serialized Item.
        /// </summary>
        private void DrawDiamond_531(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();


            Log.Debug("Request({0}): DrawDiamond ", __session.ID);

            __writer.Write(1);
            try
            {
                Item __result = _handler.DrawDiamond((PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.DrawDiamond", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, index, and returns a GetFirstGrouponRet. It calls no hooks.
        /// </summary>
        private void GetFirstGroupon_532(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int index;
            __reader.Read(out index);

            Log.Debug("Request({0}): GetFirstGroupon index={1}", __session.ID, index);

            __writer.Write(1);
            try
            {
                GetFirstGrouponRet __result = _handler.GetFirstGroupon((PokemonPlayer)__session.GetSession(), index);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetFirstGroupon", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, id, and returns a bool. On success the reply is 1, 0, then that bool,
        /// just as in StartIncubation.
        /// </summary>
        private void UpgradeEffortLv_533(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int id;
            __reader.Read(out id);

            Log.Debug("Request({0}): UpgradeEffortLv id={1}", __session.ID, id);

            __writer.Write(1);
            try
            {
                bool __result = _handler.UpgradeEffortLv((PokemonPlayer)__session.GetSession(), id);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.UpgradeEffortLv", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and returns a list of RankPvPMemberInfo.
        /// </summary>
        private void GetOpenCompetitionRankPvPRankList_534(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();


            Log.Debug("Request({0}): GetOpenCompetitionRankPvPRankList ", __session.ID);

            __writer.Write(1);
            try
            {
                List<RankPvPMemberInfo> __result = _handler.GetOpenCompetitionRankPvPRankList((PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                // The list goes through the generic Write<RankPvPMemberInfo> overload rather than
                // the single-object Write used by the other methods, so the list is serialized
                // element by element according to that overload.
                __writer.Write<RankPvPMemberInfo>(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetOpenCompetitionRankPvPRankList", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, id, and returns a GetMailItemRet, the same result type as
        /// GetFirstFailedReward.
        /// </summary>
        private void GetOpenCompetition_535(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int id;
            __reader.Read(out id);

            Log.Debug("Request({0}): GetOpenCompetition id={1}", __session.ID, id);

            __writer.Write(1);
            try
            {
                GetMailItemRet __result = _handler.GetOpenCompetition((PokemonPlayer)__session.GetSession(), id);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetOpenCompetition", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes two ints, fDebris and then count, in that order, and returns a BuyShopItemRet.
        /// </summary>
        private void OmnipotentSwapDebris_536(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int fDebris;
            // For example, fDebris=5 and count=2 must arrive as 5 then 2. If the sender swaps
            // them, the handler receives fDebris=2 and count=5, and nothing here detects it.
            __reader.Read(out fDebris);
            int count;
            __reader.Read(out count);

            Log.Debug("Request({0}): OmnipotentSwapDebris fDebris={1}, count={2}", __session.ID, fDebris, count);

            __writer.Write(1);
            try
            {
                BuyShopItemRet __result = _handler.OmnipotentSwapDebris((PokemonPlayer)__session.GetSession(), fDebris, count);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.OmnipotentSwapDebris", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, pet, and returns a BuyShopItemRet, the same result type as
        /// OmnipotentSwapDebris and GetCollentMidReward.
        /// </summary>
        private void SwapDebrisToPet_537(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int pet;
            __reader.Read(out pet);

            Log.Debug("Request({0}): SwapDebrisToPet pet={1}", __session.ID, pet);

            __writer.Write(1);
            try
            {
                BuyShopItemRet __result = _handler.SwapDebrisToPet((PokemonPlayer)__session.GetSession(), pet);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.SwapDebrisToPet", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and returns nothing. A successful reply is just the 1 marker followed
        /// by the 0 status, with no payload.
        /// </summary>
        private void SetJJC3_538(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();


            Log.Debug("Request({0}): SetJJC3 ", __session.ID);

            __writer.Write(1);
            try
            {
                // Because there is no result, the only way this call can signal failure is by
                // throwing. A ServiceException keeps its code, and anything else becomes -1.
                _handler.SetJJC3((PokemonPlayer)__session.GetSession());
                __writer.Write(0);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.SetJJC3", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }


        /// <summary>
        /// Takes no arguments and returns a GetMailItemRet. It calls no hooks.
        /// </summary>
        private void GetFirstFailedReward_539(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();


            Log.Debug("Request({0}): GetFirstFailedReward ", __session.ID);

            __writer.Write(1);
            try
            {
                GetMailItemRet __result = _handler.GetFirstFailedReward((PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetFirstFailedReward", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, id, and returns a BuyShopItemRet. It is one of the five methods that
        /// report to SuccessLog and ExceptionLog.
        /// </summary>
        private void GetCollentMidReward_540(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int id;
            __reader.Read(out id);

            Log.Debug("Request({0}): GetCollentMidReward id={1}", __session.ID, id);

            __writer.Write(1);
            try
            {
                BuyShopItemRet __result = _handler.GetCollentMidReward((PokemonPlayer)__session.GetSession(), id);
                // As in the other hooked methods, the success hook runs before the 0 status is
                // written. A throwing hook turns an already applied handler call into an error
                // reply.
                SuccessLog?.Invoke(__session.GetSession(), "中秋集字活动", new {id = id}, __result);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                // ExceptionLog is called after WriteErrorReply. If the hook itself throws, the
                // exception escapes this method before PerfStatistic.AddItem and Connection.Write
                // run, so no reply is sent.
                ExceptionLog?.Invoke(__session.GetSession(), "中秋集字活动", new object[] {id}, e);
            }
            PerfStatistic.AddItem("IGameService.GetCollentMidReward", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes one int, index, and returns a GetMoonCakeRet. It calls no hooks, so failures
        /// surface only through Log and the error reply.
        /// </summary>
        private void GetCakeReward_541(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();

            int index;
            __reader.Read(out index);

            Log.Debug("Request({0}): GetCakeReward index={1}", __session.ID, index);

            __writer.Write(1);
            try
            {
                GetMoonCakeRet __result = _handler.GetCakeReward((PokemonPlayer)__session.GetSession(), index);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }
            // Timing is recorded before the write here as well, so time spent sending is never
            // included in the PerfStatistic entry for GetCakeReward.
            PerfStatistic.AddItem("IGameService.GetCakeReward", (int)tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        #endregion
    }
}
