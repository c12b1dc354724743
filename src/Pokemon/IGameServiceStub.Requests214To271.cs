/*
 * Turns a range of client requests into calls on `_handler` and sends back exactly one reply
 * buffer per request. Every method follows the same path: start a timer, read its arguments from
 * the reader in a fixed order, write a leading 1, then call the handler with the session object
 * cast to PokemonPlayer. On success it writes 0 and the serialized result; on failure it writes an
 * error reply instead. A ServiceException passes its own code and message to the client, while any
 * other exception is logged with its stack trace and answered with code -1. Many methods also
 * raise SuccessLog or ExceptionLog hooks tagged with a fixed action label, and all of them record
 * their elapsed time before writing the buffer to the session's connection.
 */
namespace Pokemon {
    using EasyGame;
    using System;
    using System.Collections.Generic;
    public partial class IGameServiceStub : StubBase {

        /// <summary>
        /// Reads one int and passes it to the handler, which returns nothing. A successful reply
        /// therefore carries only the leading 1 and the 0 status, with no payload. No SuccessLog or
        /// ExceptionLog hook is raised here, so failures show up only in the debug or error log.
        /// </summary>
        private void SetNewGuideNumber_214(ISession __session, BinaryStreamReader __reader) {
            // The timer starts before argument decoding. The recorded time therefore covers
            // reading, handling and serializing, and it stops before the connection write at the
            // end.
            TimeCounter __tc = TimeCounter.BeginNew();
            // Each request gets its own writer. The whole reply is built in memory and sent in one
            // call at the end, whichever branch runs.
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int num;
            // Arguments must be read in the same order and with the same types the client wrote
            // them; a mismatch shifts every later field.
            __reader.Read(out num);
            Log.Debug("Request({0}): SetNewGuideNumber num={1}", __session.ID, num);
            // This is written before the try, so it leads the reply on the success path and on
            // both error paths alike. Everything after it depends on which branch runs.
            __writer.Write(1);
            try {
                // The handler runs before the 0 status is written, so if it throws, the writer
                // holds only the leading 1 and the error reply follows directly after it. The cast
                // to PokemonPlayer sits inside the try, so a session object of another type ends
                // in the generic catch with code -1.
                this._handler.SetNewGuideNumber(((PokemonPlayer)(__session.GetSession())), num);
                // The 0 status is reached only when the handler returns normally; for this void
                // call nothing follows it.
                __writer.Write(0);
            }
            catch (ServiceException e) {
                // ServiceException is the expected failure path. Its own ErrCode and Message go to
                // the client, and it is logged only at debug level.
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                // Any other exception is logged at error level with its stack trace. The client
                // gets code -1 and a fixed message, so the internal exception text is not sent
                // over the connection.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
            }
            // The elapsed value is cast to int before it is recorded under this method's key
            // string. A method with a different key string is counted separately.
            PerfStatistic.AddItem("IGameService.SetNewGuideNumber", (int)__tc.End());
            // Only the first Position bytes of the buffer are sent, because the buffer can be
            // larger than what was written. This line runs after every branch, so each request
            // gets one reply unless this write itself throws.
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads an int id and returns a GetMailItemRet. Unlike SetNewGuideNumber, it raises both
        /// logging hooks under the same action label, so the success and failure records for this
        /// action can be matched.
        /// </summary>
        private void GetDailyDiamondSpendGift_215(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int id;
            __reader.Read(out id);
            Log.Debug("Request({0}): GetDailyDiamondSpendGift id={1}", __session.ID, id);
            __writer.Write(1);
            try {
                GetMailItemRet __result = this._handler.GetDailyDiamondSpendGift(((PokemonPlayer)(__session.GetSession())), id);
                {
                    // The event is copied into a local before the null check. A subscriber removed
                    // on another thread between the check and the call therefore cannot cause a
                    // null invocation.
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        // The hook receives the uncast session object, the arguments as an
                        // anonymous object, and the result. It runs inside the try and before the
                        // 0 status is written. An exception thrown by a subscriber is therefore
                        // handled by the generic catch below, and the client receives code -1 even
                        // though the handler already completed.
                        successLog(__session.GetSession(), "领取每日钻石消费活动", new { id }, __result);
                    }
                }
                __writer.Write(0);
                // The reply is logged after the status is written but before serialization, and
                // the result is handed to FormatObjectLazy rather than formatted here.
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                // The result is serialized with the protocol extension overload for
                // GetMailItemRet, so the client must read that layout after the 0 status.
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    // ExceptionLog is raised only for exceptions other than ServiceException. The
                    // arguments are passed as an object array in read order, not as the anonymous
                    // object the success hook gets.
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "领取每日钻石消费活动", new object[] {
                                    id}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.GetDailyDiamondSpendGift", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Has the same wire shape as GetDailyDiamondSpendGift: one int id in and a GetMailItemRet
        /// out. Both hooks are raised under a shared label that differs from that method's.
        /// </summary>
        private void GetDailyRechargedGift_216(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int id;
            __reader.Read(out id);
            Log.Debug("Request({0}): GetDailyRechargedGift id={1}", __session.ID, id);
            __writer.Write(1);
            try {
                // If this call throws, the success hook is skipped and ExceptionLog receives the
                // id together with the exception.
                GetMailItemRet __result = this._handler.GetDailyRechargedGift(((PokemonPlayer)(__session.GetSession())), id);
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        successLog(__session.GetSession(), "领取每日充值活动", new { id }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "领取每日充值活动", new object[] {
                                    id}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.GetDailyRechargedGift", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments, so the reader is left untouched. The payload after the 0 status is a
        /// list of AssistInfo.
        /// </summary>
        private void GetAttackedList_217(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetAttackedList ", __session.ID);
            __writer.Write(1);
            try {
                List<AssistInfo> __result = this._handler.GetAttackedList(((PokemonPlayer)(__session.GetSession())));
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                // The list goes through the writer's generic list overload rather than the
                // protocol extension used for single objects.
                __writer.Write<AssistInfo>(__result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetAttackedList", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads an int type and returns a GetMailItemRet, like the daily gift requests, but raises
        /// no logging hooks.
        /// </summary>
        private void GetOneYuanRecharge_218(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int type;
            __reader.Read(out type);
            Log.Debug("Request({0}): GetOneYuanRecharge type={1}", __session.ID, type);
            __writer.Write(1);
            try {
                // The decoded type is passed on as is; this method does no check on its value.
                GetMailItemRet __result = this._handler.GetOneYuanRecharge(((PokemonPlayer)(__session.GetSession())), type);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetOneYuanRecharge", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments, returns a MiningInfo, and raises no hooks.
        /// </summary>
        private void GetMiningInfo_250(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetMiningInfo ", __session.ID);
            __writer.Write(1);
            try {
                Pokemon.MiningInfo __result = this._handler.GetMiningInfo(((PokemonPlayer)(__session.GetSession())));
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetMiningInfo", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads an int level and returns the same MiningInfo type as GetMiningInfo, so both
        /// replies share one payload layout after the status.
        /// </summary>
        private void ChangeMiningFloor_251(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int level;
            __reader.Read(out level);
            Log.Debug("Request({0}): ChangeMiningFloor level={1}", __session.ID, level);
            __writer.Write(1);
            try {
                Pokemon.MiningInfo __result = this._handler.ChangeMiningFloor(((PokemonPlayer)(__session.GetSession())), level);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.ChangeMiningFloor", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads three fields in order: int hang, int lie, then bool useItem. For hang=2, lie=3,
        /// useItem=true, a successful reply is the leading 1, the 0 status and a serialized
        /// DigMiningRet. SuccessLog receives { hang = 2, lie = 3, useItem = true } together with
        /// that result.
        /// </summary>
        private void DigMining_252(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int hang;
            __reader.Read(out hang);
            int lie;
            __reader.Read(out lie);
            bool useItem;
            // The bool is read last, after both ints, so the client must write it in that
            // position.
            __reader.Read(out useItem);
            Log.Debug("Request({0}): DigMining hang={1}, lie={2}, useItem={3}", __session.ID, hang, lie, useItem);
            __writer.Write(1);
            try {
                DigMiningRet __result = this._handler.DigMining(((PokemonPlayer)(__session.GetSession())), hang, lie, useItem);
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        successLog(__session.GetSession(), "开始挖一个块", new { hang, lie, useItem }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        // The array lists the same three values in the order they were read, so an
                        // ExceptionLog consumer can index them by position.
                        exceptionLog(__session.GetSession(), "开始挖一个块", new object[] {
                                    hang,
                                    lie,
                                    useItem}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.DigMining", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads int hang and int lie and returns a single Pokemon.Item. Both hooks share one
        /// action label.
        /// </summary>
        private void PickMining_253(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int hang;
            __reader.Read(out hang);
            int lie;
            __reader.Read(out lie);
            Log.Debug("Request({0}): PickMining hang={1}, lie={2}", __session.ID, hang, lie);
            __writer.Write(1);
            try {
                Pokemon.Item __result = this._handler.PickMining(((PokemonPlayer)(__session.GetSession())), hang, lie);
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        successLog(__session.GetSession(), "收取一个块", new { hang, lie }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "收取一个块", new object[] {
                                    hang,
                                    lie}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.PickMining", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads a list of Pokemon.Item from the request and returns a list of the same type. The
        /// returned list is written with the generic list overload.
        /// </summary>
        private void PickAllMining_254(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            List<Pokemon.Item> digs;
            // digs goes to the handler and to both hooks as decoded, with no check here on its
            // length or contents.
            __reader.Read<Pokemon.Item>(out digs);
            Log.Debug("Request({0}): PickAllMining digs={1}", __session.ID, Log.FormatObjectLazy(digs));
            __writer.Write(1);
            try {
                List<Pokemon.Item> __result = this._handler.PickAllMining(((PokemonPlayer)(__session.GetSession())), digs);
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        // The anonymous object holds a reference to the same list that was handed
                        // to the handler, so changes the handler makes to that list are visible to
                        // the hook.
                        successLog(__session.GetSession(), "一键收取挖矿", new { digs }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write<Pokemon.Item>(__result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "一键收取挖矿", new object[] {
                                    digs}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.PickAllMining", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads int hang and int lie, like PickMining, but returns a MiningOccupy.
        /// </summary>
        private void OccupyMining_255(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int hang;
            __reader.Read(out hang);
            int lie;
            __reader.Read(out lie);
            Log.Debug("Request({0}): OccupyMining hang={1}, lie={2}", __session.ID, hang, lie);
            __writer.Write(1);
            try {
                MiningOccupy __result = this._handler.OccupyMining(((PokemonPlayer)(__session.GetSession())), hang, lie);
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        successLog(__session.GetSession(), "挖矿占领", new { hang, lie }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "挖矿占领", new object[] {
                                    hang,
                                    lie}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.OccupyMining", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads a single int id rather than coordinates and returns a Pokemon.Item.
        /// </summary>
        private void PickOccupyMining_256(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int id;
            __reader.Read(out id);
            Log.Debug("Request({0}): PickOccupyMining id={1}", __session.ID, id);
            __writer.Write(1);
            try {
                Pokemon.Item __result = this._handler.PickOccupyMining(((PokemonPlayer)(__session.GetSession())), id);
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        successLog(__session.GetSession(), "收取挖矿占领", new { id }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "收取挖矿占领", new object[] {
                                    id}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.PickOccupyMining", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads int hang and int lie and returns a bool.
        /// </summary>
        private void KillMiningBoss_257(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int hang;
            __reader.Read(out hang);
            int lie;
            __reader.Read(out lie);
            Log.Debug("Request({0}): KillMiningBoss hang={1}, lie={2}", __session.ID, hang, lie);
            __writer.Write(1);
            try {
                bool __result = this._handler.KillMiningBoss(((PokemonPlayer)(__session.GetSession())), hang, lie);
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        successLog(__session.GetSession(), "击杀矿洞BOSS", new { hang, lie }, __result);
                    }
                }
                __writer.Write(0);
                // A bool result is logged directly rather than through FormatObjectLazy. It is
                // then written with the writer's primitive overload rather than the protocol
                // extension.
                Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "击杀矿洞BOSS", new object[] {
                                    hang,
                                    lie}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.KillMiningBoss", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads an int count and returns a StartAutoDig object, which is serialized with the
        /// protocol extension.
        /// </summary>
        private void StartAutoDig_258(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int count;
            __reader.Read(out count);
            Log.Debug("Request({0}): StartAutoDig count={1}", __session.ID, count);
            __writer.Write(1);
            try {
                StartAutoDig __result = this._handler.StartAutoDig(((PokemonPlayer)(__session.GetSession())), count);
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        successLog(__session.GetSession(), "开始自动挖矿", new { count }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "开始自动挖矿", new object[] {
                                    count}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.StartAutoDig", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Takes no arguments and returns a bool, raising both hooks.
        /// </summary>
        private void BuyTansuoli_259(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): BuyTansuoli ", __session.ID);
            __writer.Write(1);
            try {
                bool __result = this._handler.BuyTansuoli(((PokemonPlayer)(__session.GetSession())));
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        // With no arguments, the success hook gets an empty anonymous object and
                        // ExceptionLog gets an empty array. Hook consumers therefore still receive
                        // a non-null argument value.
                        successLog(__session.GetSession(), "购买探索力", new { }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "购买探索力", new object[0], e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.BuyTansuoli", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Has the same shape as BuyTansuoli: no arguments, a bool result, and both hooks with an
        /// empty argument set under its own label.
        /// </summary>
        private void BuyBomb_260(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): BuyBomb ", __session.ID);
            __writer.Write(1);
            try {
                bool __result = this._handler.BuyBomb(((PokemonPlayer)(__session.GetSession())));
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        successLog(__session.GetSession(), "购买炸弹", new { }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "购买炸弹", new object[0], e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.BuyBomb", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads a bool refresh and returns a MysteryShopRefreshRet. No hooks are raised, so only
        /// the debug log records the refresh flag.
        /// </summary>
        private void RefreshMysteryShop_270(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            bool refresh;
            __reader.Read(out refresh);
            Log.Debug("Request({0}): RefreshMysteryShop refresh={1}", __session.ID, refresh);
            __writer.Write(1);
            try {
                MysteryShopRefreshRet __result = this._handler.RefreshMysteryShop(((PokemonPlayer)(__session.GetSession())), refresh);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.RefreshMysteryShop", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }

        /// <summary>
        /// Reads an int index and returns a BuyShopItemRet, raising both hooks under one label.
        /// </summary>
        private void BuyMysteryShopItem_271(ISession __session, BinaryStreamReader __reader) {
            TimeCounter __tc = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int index;
            __reader.Read(out index);
            Log.Debug("Request({0}): BuyMysteryShopItem index={1}", __session.ID, index);
            __writer.Write(1);
            try {
                // This method does no range check on index; the handler receives it as decoded.
                BuyShopItemRet __result = this._handler.BuyMysteryShopItem(((PokemonPlayer)(__session.GetSession())), index);
                {
                    var successLog = SuccessLog;
                    if (successLog != null) {
                        successLog(__session.GetSession(), "购买神秘商店物品", new { index }, __result);
                    }
                }
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                Pokemon_ProtocolSerializeExtension.Write(__writer, __result);
            }
            catch (ServiceException e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                base.WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                base.WriteErrorReply(__writer, -1, "generic service error.");
                {
                    var exceptionLog = ExceptionLog;
                    if (exceptionLog != null) {
                        exceptionLog(__session.GetSession(), "购买神秘商店物品", new object[] {
                                    index}, e);
                    }
                }
            }
            PerfStatistic.AddItem("IGameService.BuyMysteryShopItem", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
    }
}
