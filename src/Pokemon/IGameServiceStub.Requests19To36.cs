/*
 * Decodes binary requests from a session, calls the matching operation on @_handler with the
 * session's player, and writes a binary reply back on the same connection. Every method takes one
 * path: start a timer, read its arguments in a fixed order, write a leading 1, call the handler
 * inside a try, then either write 0 and the result or hand the failure to WriteErrorReply. A
 * handler's ServiceException keeps its own code and message, while any other exception becomes
 * code -1 with a fixed message. Some methods also report to the SuccessLog and ExceptionLog
 * callbacks when they are set. Each method records its elapsed time under an "IGameService." key
 * before it sends the buffered reply.
 */
namespace Pokemon {
    public partial class IGameServiceStub : global::EasyGame.StubBase {
        /// <summary>
        /// Takes no arguments: the reader is never touched, and the handler receives only the
        /// session's player. The GetMailItemRet it returns is serialized through
        /// Pokemon_ProtocolSerializeExtension after the success marker.
        /// </summary>
        private void GetMailItems_19(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            // The timer starts before anything else, so the recorded time covers logging, the
            // handler call and serialization, but not the final connection write.
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            // Each request gets a fresh writer that holds the whole reply. Nothing is sent until
            // the last line, so the success and error branches share one send.
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            global::EasyGame.Log.Debug("Request({0}): GetMailItems ", @__session.ID);
            // Every reply in this class begins with the int 1, written before the outcome is
            // known. The client reads this value first whichever branch follows.
            @__writer.Write( 1);
            try {
                // GetSession() is cast to PokemonPlayer inside the try. If the session holds
                // another type, the InvalidCastException falls to the generic catch and the client
                // gets code -1.
                global::Pokemon.GetMailItemRet @__ret = (global::Pokemon.GetMailItemRet)@_handler.GetMailItems((global::Pokemon.PokemonPlayer)@__session.GetSession());
                // SuccessLog runs only when a subscriber is attached. It runs before the success
                // marker, so an exception it throws is still turned into a generic error reply.
                // The empty anonymous object stands for the argument list, which is empty here.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "收取所有邮件奖励", new { } , @__ret);}
                // 0 is written only after the handler returns, so a handler that throws leaves no
                // success marker in the buffer. The serialized result follows directly after it.
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                // ServiceException is caught before System.Exception because it is the more
                // specific type. Its ErrCode and Message go to the client as they are, and the
                // error is logged only at debug level.
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                // Any other exception is logged at error level with its stack trace. The client
                // receives only code -1 and a fixed message, never the internal exception text.
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                // ExceptionLog is reached only on this unexpected-exception path. A
                // ServiceException in the branch above never triggers it.
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "收取所有邮件奖励", new object[]{}, __ex);}
            }
            // This line runs after either branch, so failed requests are timed as well. The
            // elapsed value is cast to int before it is recorded.
            global::EasyGame.PerfStatistic.AddItem("IGameService.GetMailItems", (int)__counter.End());
            // Passes the buffer together with Position as the length, so only the bytes written
            // for this reply are sent.
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads an int channel and then a string content, and the client must encode them in that
        /// same order. The handler returns nothing, so a successful reply is just the leading 1
        /// followed by the 0 marker, with no payload.
        /// </summary>
        private void SendMessage_20(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @channel;
            // The reads sit before the try, so an exception thrown while decoding leaves this
            // method before any reply is sent or any time is recorded.
            @__reader.Read(out @channel);
            string @content;
            @__reader.Read(out @content);
            // Logging happens after decoding, so the debug line shows the values exactly as the
            // handler will receive them.
            global::EasyGame.Log.Debug("Request({0}): SendMessage channel={1}, content={2}", @__session.ID, @channel, @content);
            @__writer.Write( 1);
            try {
                @_handler.SendMessage((global::Pokemon.PokemonPlayer)@__session.GetSession(),@channel,@content);
                // With no result to serialize, the 0 on its own tells the client the call
                // succeeded.
                @__writer.Write( 0);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                // This method calls neither SuccessLog nor ExceptionLog, so an unexpected failure
                // here shows up only in the error log.
                WriteErrorReply(@__writer, -1, "generic service error.");
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.SendMessage", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads id and then count, and replies with an UpgradePmRet. Like SendMessage_20, it
        /// reports to neither SuccessLog nor ExceptionLog.
        /// </summary>
        private void UpgradePm_21(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            int @count;
            // No range check is applied to either value here. A zero or negative count is passed
            // to the handler unchanged.
            @__reader.Read(out @count);
            global::EasyGame.Log.Debug("Request({0}): UpgradePm id={1}, count={2}", @__session.ID, @id, @count);
            @__writer.Write( 1);
            try {
                global::Pokemon.UpgradePmRet @__ret = (global::Pokemon.UpgradePmRet)@_handler.UpgradePm((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id,@count);
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                // The result is written by Pokemon_ProtocolSerializeExtension.Write, which this
                // class uses for every result that is neither a bool nor a list.
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.UpgradePm", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads an id and then a list of Item values through the generic Read&lt;Item&gt;, so the
        /// list's wire format is whatever the reader uses for an Item sequence. The reply is an
        /// UpgradePmLoveLvRet.
        /// </summary>
        private void UpgradePmLoveLv_22(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            global::System.Collections.Generic.List<global::Pokemon.Item> @items;
            @__reader.Read<global::Pokemon.Item>(out @items);
            // The list is logged through FormatObjectLazy, as is every non-primitive value in
            // these debug calls.
            global::EasyGame.Log.Debug("Request({0}): UpgradePmLoveLv id={1}, items={2}", @__session.ID, @id, global::EasyGame.Log.FormatObjectLazy(@items));
            @__writer.Write( 1);
            try {
                global::Pokemon.UpgradePmLoveLvRet @__ret = (global::Pokemon.UpgradePmLoveLvRet)@_handler.UpgradePmLoveLv((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id,@items);
                // The anonymous object records id and items under their own names for the success
                // log. The ExceptionLog call below passes the same two values as an object array,
                // in the order they were read.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "升级亲密度", new { @id, @items } , @__ret);}
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "升级亲密度", new object[]{@id,@items}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.UpgradePmLoveLv", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads three ints in the order id, type, count, and replies with the updated
        /// PokemonStats. All three are ints, so a client that swaps their order gets no decode
        /// error; the handler simply receives mismatched values.
        /// </summary>
        private void PromoteEffort_23(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            int @type;
            @__reader.Read(out @type);
            int @count;
            @__reader.Read(out @count);
            global::EasyGame.Log.Debug("Request({0}): PromoteEffort id={1}, type={2}, count={3}", @__session.ID, @id, @type, @count);
            @__writer.Write( 1);
            try {
                // The handler's return value is cast to PokemonStats. If it returned an object of
                // another type, the InvalidCastException would end up in the generic catch.
                global::Pokemon.PokemonStats @__ret = (global::Pokemon.PokemonStats)@_handler.PromoteEffort((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id,@type,@count);
                // The success record captures all three decoded ints, so it can be matched against
                // the ExceptionLog argument array, which uses the same order.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "努力值培养", new { @id, @type, @count } , @__ret);}
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "努力值培养", new object[]{@id,@type,@count}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.PromoteEffort", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads id, type and a list of ints named locked, and replies with PokemonStats. The list
        /// is handed to the handler exactly as decoded, with no check here on its length or
        /// contents.
        /// </summary>
        private void FreshIv_24(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            int @type;
            @__reader.Read(out @type);
            global::System.Collections.Generic.List<int> @locked;
            @__reader.Read<int>(out @locked);
            global::EasyGame.Log.Debug("Request({0}): FreshIv id={1}, type={2}, locked={3}", @__session.ID, @id, @type, global::EasyGame.Log.FormatObjectLazy(@locked));
            @__writer.Write( 1);
            try {
                global::Pokemon.PokemonStats @__ret = (global::Pokemon.PokemonStats)@_handler.FreshIv((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id,@type,@locked);
                // The anonymous object holds a reference to locked and is built after the handler
                // returns. If the handler changed the list, the success record shows it in its
                // changed state.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "个体值培养", new { @id, @type, @locked } , @__ret);}
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "个体值培养", new object[]{@id,@type,@locked}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.FreshIv", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Takes no arguments. The handler works from the player alone and returns PokemonStats,
        /// which is serialized the same way as FreshIv_24's result. Neither log callback is called.
        /// </summary>
        private void SaveFreshIv_25(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            global::EasyGame.Log.Debug("Request({0}): SaveFreshIv ", @__session.ID);
            @__writer.Write( 1);
            try {
                // Only the player is passed, so everything this call acts on comes from the player
                // object itself.
                global::Pokemon.PokemonStats @__ret = (global::Pokemon.PokemonStats)@_handler.SaveFreshIv((global::Pokemon.PokemonPlayer)@__session.GetSession());
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.SaveFreshIv", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads a single id and replies with the PmInfoData returned by the handler.
        /// </summary>
        private void Evolve_26(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            global::EasyGame.Log.Debug("Request({0}): Evolve id={1}", @__session.ID, @id);
            @__writer.Write( 1);
            try {
                global::Pokemon.PmInfoData @__ret = (global::Pokemon.PmInfoData)@_handler.Evolve((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id);
                // Only id is recorded, since it is the only argument. The full PmInfoData result
                // goes along with it to SuccessLog.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "宝可梦进化", new { @id } , @__ret);}
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "宝可梦进化", new object[]{@id}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.Evolve", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads one argument and replies with a list of PmInfoData. Neither log callback is
        /// called.
        /// </summary>
        private void SortPokemonsBy_27(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            // ReadInt's value is cast straight to SortType. C# does not validate enum casts, so a
            // value such as 99 with no matching member still reaches the handler as (SortType)99.
            global::Pokemon.SortType @sortType = (global::Pokemon.SortType)@__reader.ReadInt();
            // The enum value is logged through FormatObjectLazy rather than passed directly like
            // the int arguments of the other methods.
            global::EasyGame.Log.Debug("Request({0}): SortPokemonsBy sortType={1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@sortType));
            @__writer.Write( 1);
            try {
                global::System.Collections.Generic.List<global::Pokemon.PmInfoData> @__ret = (global::System.Collections.Generic.List<global::Pokemon.PmInfoData>)@_handler.SortPokemonsBy((global::Pokemon.PokemonPlayer)@__session.GetSession(),@sortType);
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                // This list result bypasses the extension serializer. The cast to
                // IList<PmInfoData> selects the writer's own list overload for the payload after
                // the 0 marker.
                @__writer.Write((global::System.Collections.Generic.IList<global::Pokemon.PmInfoData>)@__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.SortPokemonsBy", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads id and then count, and replies with a GetMailItemRet. GetMailItems_19 and
        /// BuyVipItem_35 return the same type and write it through the same serializer call, so all
        /// three replies have one payload layout.
        /// </summary>
        private void UseItem_28(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            int @count;
            @__reader.Read(out @count);
            global::EasyGame.Log.Debug("Request({0}): UseItem id={1}, count={2}", @__session.ID, @id, @count);
            @__writer.Write( 1);
            try {
                // As in UpgradePm_21, count is passed through unchecked. Whatever limits apply are
                // left to the handler's own logic.
                global::Pokemon.GetMailItemRet @__ret = (global::Pokemon.GetMailItemRet)@_handler.UseItem((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id,@count);
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.UseItem", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads id, slot and equip in that order, and replies with a single bool from the handler.
        /// </summary>
        private void EquipBring_29(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            int @slot;
            @__reader.Read(out @slot);
            int @equip;
            @__reader.Read(out @equip);
            global::EasyGame.Log.Debug("Request({0}): EquipBring id={1}, slot={2}, equip={3}", @__session.ID, @id, @slot, @equip);
            @__writer.Write( 1);
            try {
                bool @__ret = (bool)@_handler.EquipBring((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id,@slot,@equip);
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "宝可梦装备携带品", new { @id, @slot, @equip } , @__ret);}
                @__writer.Write( 0);
                // Bool results are logged as they are rather than through FormatObjectLazy. The
                // next line writes them with the writer's bool overload after the 0 marker.
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, @__ret);
                @__writer.Write(@__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "宝可梦装备携带品", new object[]{@id,@slot,@equip}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.EquipBring", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads id and then slot. The handler returns nothing, so a successful reply carries only
        /// the leading 1 and the 0 marker.
        /// </summary>
        private void UnequipBring_30(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            int @slot;
            @__reader.Read(out @slot);
            global::EasyGame.Log.Debug("Request({0}): UnequipBring id={1}, slot={2}", @__session.ID, @id, @slot);
            @__writer.Write( 1);
            try {
                @_handler.UnequipBring((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id,@slot);
                // There is no result, so an empty string is passed as SuccessLog's result
                // argument. Subscribers therefore receive a non-null value in that position here.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "宝可梦卸下携带品", new { @id, @slot } , "");}
                @__writer.Write( 0);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "宝可梦卸下携带品", new object[]{@id,@slot}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.UnequipBring", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads id and type, and replies with an UpgradeBringRet written by the extension
        /// serializer.
        /// </summary>
        private void UpgradeBring_31(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            int @type;
            @__reader.Read(out @type);
            global::EasyGame.Log.Debug("Request({0}): UpgradeBring id={1}, type={2}", @__session.ID, @id, @type);
            @__writer.Write( 1);
            try {
                global::Pokemon.UpgradeBringRet @__ret = (global::Pokemon.UpgradeBringRet)@_handler.UpgradeBring((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id,@type);
                // The logged arguments match the two decoded ints, and the ExceptionLog call below
                // repeats them as an array in the same order.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "升级携带品", new { @id, @type } , @__ret);}
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "升级携带品", new object[]{@id,@type}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.UpgradeBring", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads a single id and replies with a bool.
        /// </summary>
        private void UpgradeBadge_32(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @id;
            @__reader.Read(out @id);
            global::EasyGame.Log.Debug("Request({0}): UpgradeBadge id={1}", @__session.ID, @id);
            @__writer.Write( 1);
            try {
                bool @__ret = (bool)@_handler.UpgradeBadge((global::Pokemon.PokemonPlayer)@__session.GetSession(),@id);
                // Both logs receive only id. The bool result goes to SuccessLog, and the exception
                // goes to ExceptionLog.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "升级徽章", new { @id } , @__ret);}
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, @__ret);
                @__writer.Write(@__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "升级徽章", new object[]{@id}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.UpgradeBadge", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads a role int and replies with a bool. SetRole_34 has the same wire shape and differs
        /// only in the handler method it calls and its log labels.
        /// </summary>
        private void BuyRole_33(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @role;
            @__reader.Read(out @role);
            global::EasyGame.Log.Debug("Request({0}): BuyRole role={1}", @__session.ID, @role);
            @__writer.Write( 1);
            try {
                bool @__ret = (bool)@_handler.BuyRole((global::Pokemon.PokemonPlayer)@__session.GetSession(),@role);
                // The role sent by the client is recorded together with the handler's bool,
                // whether that bool is true or false. Only a thrown exception skips this call.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "购买角色", new { @role } , @__ret);}
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, @__ret);
                @__writer.Write(@__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "购买角色", new object[]{@role}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.BuyRole", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads a role int and replies with the handler's bool. The decode, log and reply steps
        /// mirror BuyRole_33 line for line.
        /// </summary>
        private void SetRole_34(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @role;
            @__reader.Read(out @role);
            global::EasyGame.Log.Debug("Request({0}): SetRole role={1}", @__session.ID, @role);
            @__writer.Write( 1);
            try {
                bool @__ret = (bool)@_handler.SetRole((global::Pokemon.PokemonPlayer)@__session.GetSession(),@role);
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "设置角色", new { @role } , @__ret);}
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, @__ret);
                @__writer.Write(@__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "设置角色", new object[]{@role}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.SetRole", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads a level int and replies with a GetMailItemRet, the same payload type that
        /// GetMailItems_19 and UseItem_28 send.
        /// </summary>
        private void BuyVipItem_35(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @level;
            @__reader.Read(out @level);
            global::EasyGame.Log.Debug("Request({0}): BuyVipItem level={1}", @__session.ID, @level);
            @__writer.Write( 1);
            try {
                global::Pokemon.GetMailItemRet @__ret = (global::Pokemon.GetMailItemRet)@_handler.BuyVipItem((global::Pokemon.PokemonPlayer)@__session.GetSession(),@level);
                // The decoded level is the only argument recorded, and the GetMailItemRet result
                // goes with it.
                if (SuccessLog != null) { SuccessLog(@__session.GetSession(), "购买vip大礼包", new { @level } , @__ret);}
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, global::EasyGame.Log.FormatObjectLazy(@__ret));
                Pokemon_ProtocolSerializeExtension.Write(@__writer, @__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
                if (ExceptionLog != null) { ExceptionLog(@__session.GetSession(), "购买vip大礼包", new object[]{@level}, __ex);}
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.BuyVipItem", (int)__counter.End());
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
        /// <summary>
        /// Reads a title int and replies with a bool. Like SendMessage_20, it calls neither
        /// SuccessLog nor ExceptionLog.
        /// </summary>
        private void SetTitle_36(global::EasyGame.ISession @__session, global::EasyGame.BinaryStreamReader @__reader) {
            global::EasyGame.TimeCounter __counter = global::EasyGame.TimeCounter.BeginNew();
            global::EasyGame.BinaryStreamWriter @__writer = new global::EasyGame.BinaryStreamWriter();
            int @title;
            @__reader.Read(out @title);
            global::EasyGame.Log.Debug("Request({0}): SetTitle title={1}", @__session.ID, @title);
            @__writer.Write( 1);
            try {
                // As in every method here, the player cast and the handler call both sit inside
                // the try. Either one failing produces an error reply instead of a bool.
                bool @__ret = (bool)@_handler.SetTitle((global::Pokemon.PokemonPlayer)@__session.GetSession(),@title);
                @__writer.Write( 0);
                global::EasyGame.Log.Debug("Reply({0}) {1}", @__session.ID, @__ret);
                @__writer.Write(@__ret);
            }
            catch(global::EasyGame.ServiceException @__se) {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", @__session.ID,@__se.ErrCode, @__se.Message);
                WriteErrorReply(@__writer, @__se.ErrCode, @__se.Message);
            }
            catch(global::System.Exception __ex) {
                global::EasyGame.Log.Error("\tRequest({0}) internal error: {1}\n{2}", @__session.ID, @__ex.Message, @__ex.StackTrace);
                WriteErrorReply(@__writer, -1, "generic service error.");
            }
            global::EasyGame.PerfStatistic.AddItem("IGameService.SetTitle", (int)__counter.End());
            // As everywhere in this class, the reply is sent only once, after timing has been
            // recorded, whether the request succeeded or failed.
            @__session.Connection.Write(@__writer.Buffer, @__writer.Position);
        }
    }
}
