/*
 * Decodes twenty client requests from a binary stream, passes each to the matching method on
 * _handler with the session's PokemonPlayer, and writes a binary reply to the same session's
 * connection. Every method follows one fixed sequence: start a timer, read its arguments in wire
 * order, log the request, write the integer 1, call the handler, then either write 0 plus the
 * result or pass an error code and message to WriteErrorReply. A ServiceException keeps its own
 * code and message. Any other exception is logged with its stack trace and replaced by code -1 and
 * a generic text. After either branch the elapsed time is recorded under "IGameService." plus the
 * method name, and the writer's buffer is sent.
 */
namespace Pokemon
{
    using System;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;
    using EasyGame;

    public partial class IGameServiceStub : global::EasyGame.StubBase
    {

        /// <summary>
        /// Declared async void, so the caller regains control at the await and receives no task to
        /// observe, and the reply is built and sent only once GetRetRankList completes. It is the
        /// only method in this file that awaits its handler. The others call the handler
        /// synchronously and send before returning.
        /// </summary>
        private async void GetRetRankList_542(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            // Started before anything else, so the figure recorded at the end covers argument
            // decoding, the handler call (including time spent waiting at the await) and result
            // serialization, on both the success and error paths.
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            // Each request gets a new writer, so no reply bytes are shared between requests. It is
            // filled in order and handed to the connection once, at the end.
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            global::Pokemon.RankType rankType;
            // The rank type arrives as a plain int and is cast to the enum. A C# enum cast does
            // not check that the number names a defined member, so a value such as 99 reaches the
            // handler unchanged.
            rankType = (global::Pokemon.RankType)__reader.ReadInt();
            // Non-int values are wrapped with FormatObjectLazy before logging, as in every other
            // method here. Plain ints are passed to the log directly.
            global::EasyGame.Log.Debug("Request({0}): GetRetRankList rankType={1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(rankType));
            // Written before the handler runs, so this integer 1 is the first item of every reply
            // the method sends, whether the try succeeds or ends in a catch block.
            __output.Write(1);

            // The arguments are decoded above, outside this try. Only the session cast, the
            // handler call and result serialization are covered by the two catch blocks.
            try
            {
                // The session object is cast to PokemonPlayer inside the try. A session holding
                // another type raises InvalidCastException, which the System.Exception catch turns
                // into a -1 reply.
                global::Pokemon.GetRankListRet __ret = await _handler.GetRetRankList(((PokemonPlayer)__session.GetSession()), rankType);
                // Reached only if the handler returns without throwing, so a 0 after the leading 1
                // marks the success layout. When the handler throws, this line is skipped and
                // whatever WriteErrorReply writes follows the 1 directly.
                __output.Write(0);

                // Logged before serialization, so the reply object shows in the debug log even if
                // writing it then throws.
                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                // The result goes through the generated protocol serializer and lands after the 1
                // and 0 markers, as the third part of a success reply.
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                // A ServiceException carries its own code and message. It is logged only at Debug
                // level without a stack trace, and its code and message go back to the client
                // unchanged.
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                // WriteErrorReply receives the same writer, which already holds the leading 1,
                // along with the exception's ErrCode and Message.
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                // Anything other than a ServiceException is handled here, with message and stack
                // trace logged at Error level. This clause must stay after the ServiceException
                // one, because C# rejects a catch for a derived type placed after a catch for its
                // base type.
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                // The client gets the fixed code -1 and a generic message instead of the exception
                // text, so the exception details remain only in the server log.
                WriteErrorReply(__output, -1, "generic service error.");
            }

            // Runs after both the success path and either catch, so failed requests are timed too.
            // The timer result is cast to int before being added under the method's key.
            global::EasyGame.PerfStatistic.AddItem("IGameService.GetRetRankList", (int)__timer.End());
            // The writer's buffer is passed together with its current Position, which serves as
            // the length to send.
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        /// <summary>
        /// Unlike most methods here, this one takes a structured Item rather than an int and
        /// replies with a Yuanyuan object. Otherwise it runs the same sequence as GetRetRankList,
        /// synchronously.
        /// </summary>
        private void FeetPmYuan_543(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            global::Pokemon.Item item;
            // The whole Item is decoded through the generated Read overload with an out parameter
            // before anything is logged. Because this happens outside the try, an exception while
            // decoding leaves the method without a reply or a timing entry.
            Pokemon_ProtocolSerializeExtension.Read(__reader, out item);
            global::EasyGame.Log.Debug("Request({0}): FeetPmYuan item={1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(item));
            __output.Write(1);

            try
            {
                // Called synchronously, so the Yuanyuan result is available at once and the reply
                // is sent before this method returns.
                global::Pokemon.Yuanyuan __ret = _handler.FeetPmYuan(((PokemonPlayer)__session.GetSession()), item);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            // The elapsed time is stored under IGameService.FeetPmYuan on both the success and the
            // error path.
            global::EasyGame.PerfStatistic.AddItem("IGameService.FeetPmYuan", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetTYuanReward_544(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int index;
            // One int is decoded and passed to the handler as is. Nothing here checks its range,
            // so a negative or very large index is left to GetTYuanReward to accept or reject.
            __reader.Read(out index);
            global::EasyGame.Log.Debug("Request({0}): GetTYuanReward index={1}", __session.ID, index);
            __output.Write(1);

            try
            {
                // The result type is GetMailItemRet, which is shared by seven methods in this
                // file: this one, GetRankGrow, GetNewSumRecharge, GetEveryDayRecharge, GetVipGift,
                // GetTimingGift and GetLvAc2. Their success payloads therefore use the same
                // serializer overload.
                global::Pokemon.GetMailItemRet __ret = _handler.GetTYuanReward(((PokemonPlayer)__session.GetSession()), index);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetTYuanReward", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetRankGrow_545(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int rank;
            // A single int is read and handed to GetRankGrow as rank. No other bytes are consumed
            // for this request.
            __reader.Read(out rank);
            global::EasyGame.Log.Debug("Request({0}): GetRankGrow index={1}", __session.ID, rank);
            __output.Write(1);

            try
            {
                // If the handler throws a ServiceException, its code reaches the client. Any other
                // exception, including the PokemonPlayer cast failing, becomes code -1.
                global::Pokemon.GetMailItemRet __ret = _handler.GetRankGrow(((PokemonPlayer)__session.GetSession()), rank);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetRankGrow", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void AddmatingPet_546(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int male;
            // One int is read as male. This request carries no female value, unlike GetRawEgg.
            __reader.Read(out male);
            global::EasyGame.Log.Debug("Request({0}): AddmatingPet male={1}", __session.ID, male);
            __output.Write(1);

            try
            {
                // Returns PmMart, as GetRawEgg and OffmatingPet do, so those three methods write
                // the same payload type after the 0 marker.
                global::Pokemon.PmMart __ret = _handler.AddmatingPet(((PokemonPlayer)__session.GetSession()), male);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.AddmatingPet", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetPmMat_547(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            // No arguments are read, and __reader is never touched by this method. Only the
            // session identifies whose data is requested.
            global::EasyGame.Log.Debug("Request({0}): GetPmMat ", __session.ID);
            __output.Write(1);

            try
            {
                // The handler receives only the player and returns a Combine object, which is
                // serialized like the other structured results.
                global::Pokemon.Combine __ret = _handler.GetPmMat(((PokemonPlayer)__session.GetSession()));
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetPmMat", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetRawEgg_548(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int male;
            // Two ints are read in a fixed order: male first, then female.
            __reader.Read(out male);
            int female;
            __reader.Read(out female);
            // Both values are logged in the order they were decoded. For example, a request
            // carrying 5 then 8 logs male=5, female=8.
            global::EasyGame.Log.Debug("Request({0}): GetRawEgg male={1}, female={2}", __session.ID, male, female);
            __output.Write(1);

            try
            {
                // Both ints are passed in the order read. Swapping the two Read calls would
                // silently swap male and female, since nothing distinguishes two plain ints on the
                // wire.
                global::Pokemon.PmMart __ret = _handler.GetRawEgg(((PokemonPlayer)__session.GetSession()), male, female);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetRawEgg", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void OffmatingPet_549(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int type;
            // The single int is read as type and passed to OffmatingPet without any check here.
            __reader.Read(out type);
            global::EasyGame.Log.Debug("Request({0}): OffmatingPet type={1}", __session.ID, type);
            __output.Write(1);

            try
            {
                // As with AddmatingPet and GetRawEgg, a successful call writes a PmMart after the
                // 0 marker.
                global::Pokemon.PmMart __ret = _handler.OffmatingPet(((PokemonPlayer)__session.GetSession()), type);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.OffmatingPet", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetNewSumRecharge_550(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int cfgid;
            // One int is read as cfgid and forwarded to GetNewSumRecharge.
            __reader.Read(out cfgid);
            global::EasyGame.Log.Debug("Request({0}): GetNewSumRecharge index={1}", __session.ID, cfgid);
            __output.Write(1);

            try
            {
                // The handler's GetMailItemRet result is serialized on success. On failure, the
                // two catch blocks decide between the handler's own error code and -1.
                global::Pokemon.GetMailItemRet __ret = _handler.GetNewSumRecharge(((PokemonPlayer)__session.GetSession()), cfgid);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetNewSumRecharge", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetEveryDayRecharge_551(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int id;
            // A single int id is the only argument. No other bytes are read for this request.
            __reader.Read(out id);
            global::EasyGame.Log.Debug("Request({0}): GetEveryDayRecharge id={1}", __session.ID, id);
            __output.Write(1);

            try
            {
                // GetEveryDayRecharge receives the player and the id, and its result is written
                // through the shared GetMailItemRet serializer.
                global::Pokemon.GetMailItemRet __ret = _handler.GetEveryDayRecharge(((PokemonPlayer)__session.GetSession()), id);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetEveryDayRecharge", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void Conversions_552(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int id;
            // One int id is decoded and passed to Conversions.
            __reader.Read(out id);
            global::EasyGame.Log.Debug("Request({0}): Conversions id={1}", __session.ID, id);
            __output.Write(1);

            try
            {
                // This is the only method here whose handler returns a plain int. The value is
                // logged without FormatObjectLazy and written with __output.Write instead of the
                // protocol serializer.
                int __ret = _handler.Conversions(((PokemonPlayer)__session.GetSession()), id);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, __ret);

                // Worked example: a handler result of 7 leaves the writer holding the ints 1, 0
                // and 7, in that order, before the buffer is sent.
                __output.Write(__ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.Conversions", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetVipGift_553(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int id;
            // One int id is read and passed to GetVipGift unchanged.
            __reader.Read(out id);
            global::EasyGame.Log.Debug("Request({0}): GetVipGift id={1}", __session.ID, id);
            __output.Write(1);

            try
            {
                // A successful call writes a GetMailItemRet payload. A ServiceException from the
                // handler reaches the client with its own code.
                global::Pokemon.GetMailItemRet __ret = _handler.GetVipGift(((PokemonPlayer)__session.GetSession()), id);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetVipGift", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetAppointmentGift_554(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int index;
            // One int index is read. It is also the value captured for the two logging delegates
            // below.
            __reader.Read(out index);
            global::EasyGame.Log.Debug("Request({0}): GetAppointmentGift index={1}", __session.ID, index);
            __output.Write(1);

            try
            {
                // Returns GetSumRechargeRet, the same type GetPlayerLvReward returns, unlike the
                // GetMailItemRet used by most methods here.
                global::Pokemon.GetSumRechargeRet __ret = _handler.GetAppointmentGift(((PokemonPlayer)__session.GetSession()), index);
				// This is the only method in this file that calls SuccessLog. The null-conditional
				// call skips it when no delegate is set. Because the call sits inside the try,
				// before the 0 marker, an exception thrown by the delegate is handled by the catch
				// blocks, and the client gets an error reply even though the handler already ran.
				SuccessLog?.Invoke(__session.GetSession(), "充值预约", new { index }, __ret);

                // Written after SuccessLog, so the success marker is added only once both the
                // handler and the logging delegate have returned.
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
				// Called only from the System.Exception catch, after WriteErrorReply, and only
				// when ExceptionLog is set. A ServiceException does not reach it. It uses the same
				// label as SuccessLog, but passes the index in an object array instead of an
				// anonymous object. An exception thrown here would leave the method before the
				// timing entry and the send.
				ExceptionLog?.Invoke(__session.GetSession(), "充值预约", new object[] { index }, __e);
			}

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetAppointmentGift", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetTimingGift_555(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int id;
            // One int id is decoded for GetTimingGift.
            __reader.Read(out id);
            global::EasyGame.Log.Debug("Request({0}): GetTimingGift id={1}", __session.ID, id);
            __output.Write(1);

            try
            {
                // The result is a GetMailItemRet, written with the shared serializer after the 0
                // marker.
                global::Pokemon.GetMailItemRet __ret = _handler.GetTimingGift(((PokemonPlayer)__session.GetSession()), id);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetTimingGift", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetPlayerLvReward_556(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            // No arguments are read for this request, and the handler receives only the player.
            global::EasyGame.Log.Debug("Request({0}): GetPlayerLvReward ", __session.ID);
            __output.Write(1);

            try
            {
                // Returns GetSumRechargeRet, like GetAppointmentGift, but without the SuccessLog
                // and ExceptionLog calls that method makes.
                global::Pokemon.GetSumRechargeRet __ret = _handler.GetPlayerLvReward(((PokemonPlayer)__session.GetSession()));
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetPlayerLvReward", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetLvAc2_557(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int id;
            // A single int id is read and forwarded to GetLvAc2.
            __reader.Read(out id);
            global::EasyGame.Log.Debug("Request({0}): GetLvAc2 id={1}", __session.ID, id);
            __output.Write(1);

            try
            {
                // GetLvAc2's GetMailItemRet result follows the 1 and 0 markers when the call
                // succeeds.
                global::Pokemon.GetMailItemRet __ret = _handler.GetLvAc2(((PokemonPlayer)__session.GetSession()), id);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.GetLvAc2", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void DrawLuckZhuanPan_558(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            // This request carries no arguments, so nothing is read from __reader.
            global::EasyGame.Log.Debug("Request({0}): DrawLuckZhuanPan ", __session.ID);
            __output.Write(1);

            try
            {
                // Returns LuckZhuanPanRet, the type shared by UpgradeLuckZhuanPan and
                // BuyLuckZhuanPan, so all three replies use one payload layout.
                global::Pokemon.LuckZhuanPanRet __ret = _handler.DrawLuckZhuanPan(((PokemonPlayer)__session.GetSession()));
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.DrawLuckZhuanPan", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void UpgradeLuckZhuanPan_559(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            // Like DrawLuckZhuanPan, this request has no arguments, and the player comes only from
            // the session.
            global::EasyGame.Log.Debug("Request({0}): UpgradeLuckZhuanPan ", __session.ID);
            __output.Write(1);

            try
            {
                // A successful call writes a LuckZhuanPanRet. Any non-service exception, including
                // a failed PokemonPlayer cast, becomes code -1.
                global::Pokemon.LuckZhuanPanRet __ret = _handler.UpgradeLuckZhuanPan(((PokemonPlayer)__session.GetSession()));
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.UpgradeLuckZhuanPan", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void BuyLuckZhuanPan_560(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int index;
            // Unlike the other two LuckZhuanPan requests, this one reads one int index, which is
            // passed to the handler unchanged.
            __reader.Read(out index);
            global::EasyGame.Log.Debug("Request({0}): BuyLuckZhuanPan index={1}", __session.ID, index);
            __output.Write(1);

            try
            {
                // The handler receives the player and the index, and replies with the same
                // LuckZhuanPanRet type as the draw and upgrade requests.
                global::Pokemon.LuckZhuanPanRet __ret = _handler.BuyLuckZhuanPan(((PokemonPlayer)__session.GetSession()), index);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            global::EasyGame.PerfStatistic.AddItem("IGameService.BuyLuckZhuanPan", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        

        private void GetYuandanRewardIntegral_561(global::EasyGame.ISession __session, global::EasyGame.BinaryStreamReader __reader)
        {
            global::EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter __output = new global::EasyGame.BinaryStreamWriter();
            int id;
            // One int id is read and passed to GetYuandanRewardIntegral.
            __reader.Read(out id);
            global::EasyGame.Log.Debug("Request({0}): GetYuandanRewardIntegral id={1}", __session.ID, id);
            __output.Write(1);

            try
            {
                // Returns YuandanReward, a result type no other method in this file uses,
                // serialized through its own generated overload.
                global::Pokemon.YuandanReward __ret = _handler.GetYuandanRewardIntegral(((PokemonPlayer)__session.GetSession()), id);
                __output.Write(0);

                global::EasyGame.Log.Debug("Reply({0}) {1}", __session.ID, global::EasyGame.Log.FormatObjectLazy(__ret));

                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch(global::EasyGame.ServiceException __e)
            {   
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);

                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e)
            {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);

                WriteErrorReply(__output, -1, "generic service error.");
            }

            // The last timing entry in this file is recorded under
            // IGameService.GetYuandanRewardIntegral, before the reply is sent on the session's
            // connection.
            global::EasyGame.PerfStatistic.AddItem("IGameService.GetYuandanRewardIntegral", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
    }
}
