/*
 * Decodes eighteen game-service requests, passes each to the shared _handler, and writes one
 * binary reply per request back to the session's connection. Every method runs the same steps in
 * the same order. It starts a timer, reads the arguments from the reader in wire order, writes a
 * leading int 1, and then, inside a try, calls the handler and writes 0 followed by the result. If
 * the call fails, it writes an error reply instead. The elapsed time is recorded in PerfStatistic
 * under "IGameService." plus the request name before the buffer is sent. SuccessLog and
 * ExceptionLog are optional hooks tested with ?. on every call, and three of the methods never
 * invoke them.
 */
namespace Pokemon
{
    using System;
    using System.Collections.Generic;

    using EasyGame;
    using Pokemon.Protocol;

    // StubGen2 auto generated, DO NOT MODIFY IT !!
    public partial class IGameServiceStub : StubBase 
    {

		/// <summary>
		/// Reads one int id and replies with a Nature object. Because this method shows the full
		/// request pattern, the step comments below apply equally to the seventeen methods that
		/// follow it.
		/// </summary>
		private void RefreshCharacter_37(ISession __session, BinaryStreamReader __reader)
        {
            // The timer starts before the arguments are decoded. The recorded duration therefore
            // covers decoding, the handler call and reply serialization, but not the final
            // connection write.
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
            // The arguments are read outside the try block. If decoding throws, the exception
            // leaves this method before anything is sent: no reply is written and no timing is
            // recorded.
            __reader.Read(out __id);
            Log.Debug("Request({0}): RefreshCharacter id={1}", __session.ID, __id);
            // This value is written before the try so that success and error replies both start
            // with it. WriteErrorReply appends its data after this value.
            __writer.Write(1); // __rpc_type_0

            try
            {
				Pokemon.Protocol.Nature __result;
                // The cast is inside the try. A session object that is not a PokemonPlayer raises
                // InvalidCastException, which the general catch turns into the -1 reply.
                __result = _handler.RefreshCharacter((PokemonPlayer)__session.GetSession(), __id);
                // The hook runs after the handler but before the 0 status is written. If the hook
                // throws, the handler's changes have already happened, yet the client receives an
                // error reply instead of the result.
                SuccessLog?.Invoke(__session.GetSession(), "性格培养", new { id = __id }, __result);
                // The 0 status is written only after both the handler and the hook have returned.
                // An exception at either step therefore leaves nothing between the leading 1 and
                // the error data.
                __writer.Write(0);
			    // Object results pass through Log.FormatObjectLazy. The Boolean replies in other
			    // methods pass the value to the log directly.
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                // A ServiceException carries a code and message chosen by the handler. Both are
                // sent to the client unchanged and logged only at Debug level.
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                // Any other exception is logged at Error level with its stack trace. The client
                // sees only code -1 and a fixed text, so the exception message is not sent.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                // ExceptionLog receives the arguments as an object array in parameter order.
                // SuccessLog receives them as an anonymous object with named members.
                ExceptionLog?.Invoke(__session.GetSession(), "性格培养", new object[] { __id }, e);
            }

            // This call sits after the try/catch, so success and handled failures are both timed
            // under the same key.
            PerfStatistic.AddItem("IGameService.RefreshCharacter", (int)__tc.End());
            // Only the bytes up to __writer.Position are sent, which is the length of the encoded
            // reply rather than the whole buffer.
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads an int id followed by a List&lt;int&gt; of pmIds and replies with a Boolean. The
		/// client must encode the two values in this same order.
		/// </summary>
		private void UpgradePmStar_38(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
			List<int> __pmIds;
            __reader.Read(out __id);
            // The decoded list instance is passed to the handler and then to both hooks. Any
            // change the handler makes to the list is visible in what the hooks receive.
            __reader.Read(out __pmIds);
            Log.Debug("Request({0}): UpgradePmStar id={1}, pmIds={2}", __session.ID, __id, Log.FormatObjectLazy(__pmIds));
            __writer.Write(1); // __rpc_type_0

            try
            {
				Boolean __result;
                // The Boolean result is serialized as-is after the 0 status. A false value is
                // still a success reply, not an error.
                __result = _handler.UpgradePmStar((PokemonPlayer)__session.GetSession(), __id, __pmIds);
                SuccessLog?.Invoke(__session.GetSession(), "宝可梦升星", new { id = __id, pmIds = __pmIds }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "宝可梦升星", new object[] { __id, __pmIds }, e);
            }

            PerfStatistic.AddItem("IGameService.UpgradePmStar", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads two ints, id then index, and replies with a Boolean. Both values are ints, so if
		/// the client swaps their order, each value is silently received as the other.
		/// </summary>
		private void SuperEvolve_39(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
			int __index;
            __reader.Read(out __id);
            __reader.Read(out __index);
            Log.Debug("Request({0}): SuperEvolve id={1}, index={2}", __session.ID, __id, __index);
            __writer.Write(1); // __rpc_type_0

            try
            {
				Boolean __result;
                // Validating the index is left to the handler. Any ServiceException it raises
                // reaches the client with its own code.
                __result = _handler.SuperEvolve((PokemonPlayer)__session.GetSession(), __id, __index);
                SuccessLog?.Invoke(__session.GetSession(), "宝可梦超进化", new { id = __id, index = __index }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "宝可梦超进化", new object[] { __id, __index }, e);
            }

            PerfStatistic.AddItem("IGameService.SuperEvolve", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Takes no arguments, so nothing is read from __reader. The hooks receive an empty
		/// anonymous object and an empty array.
		/// </summary>
		private void UpgradeBrings_40(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): UpgradeBrings ", __session.ID);
            __writer.Write(1); // __rpc_type_0

            try
            {
				List<Item> __result;
                // The reply is a List<Item> serialized by the writer's list overload after the 0
                // status.
                __result = _handler.UpgradeBrings((PokemonPlayer)__session.GetSession());
                SuccessLog?.Invoke(__session.GetSession(), "一键升级所有携带品", new { }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "一键升级所有携带品", new object[] {  }, e);
            }

            PerfStatistic.AddItem("IGameService.UpgradeBrings", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads an int id and an int count and replies with a PlayerEquip. RefinePlayerEquip_48
		/// has the same argument and result types.
		/// </summary>
		private void UpgradePlayerEquip_41(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
			int __count;
            __reader.Read(out __id);
            __reader.Read(out __count);
            Log.Debug("Request({0}): UpgradePlayerEquip id={1}, count={2}", __session.ID, __id, __count);
            __writer.Write(1); // __rpc_type_0

            try
            {
				PlayerEquip __result;
                // The count is passed through exactly as decoded. Any limit on it, including zero
                // or negative values, is applied only inside the handler.
                __result = _handler.UpgradePlayerEquip((PokemonPlayer)__session.GetSession(), __id, __count);
                SuccessLog?.Invoke(__session.GetSession(), "玩家装备强化", new { id = __id, count = __count }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "玩家装备强化", new object[] { __id, __count }, e);
            }

            PerfStatistic.AddItem("IGameService.UpgradePlayerEquip", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads an int id and a List&lt;Item&gt; and replies with a PlayerEquip. Of these
		/// requests, it is the only one whose input contains Item objects.
		/// </summary>
		private void EnchantingPlayerEquip_42(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
			List<Item> __items;
            __reader.Read(out __id);
            // The Item list is decoded from the stream before the try block. A malformed list
            // therefore exits without any reply being sent.
            __reader.Read(out __items);
            Log.Debug("Request({0}): EnchantingPlayerEquip id={1}, items={2}", __session.ID, __id, Log.FormatObjectLazy(__items));
            __writer.Write(1); // __rpc_type_0

            try
            {
				PlayerEquip __result;
                __result = _handler.EnchantingPlayerEquip((PokemonPlayer)__session.GetSession(), __id, __items);
                SuccessLog?.Invoke(__session.GetSession(), "玩家装备附魔", new { id = __id, items = __items }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "玩家装备附魔", new object[] { __id, __items }, e);
            }

            PerfStatistic.AddItem("IGameService.EnchantingPlayerEquip", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads one int id and replies with a Boolean. Unlike most methods here, it calls neither
		/// SuccessLog nor ExceptionLog.
		/// </summary>
		private void EquipWing_43(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
            __reader.Read(out __id);
            Log.Debug("Request({0}): EquipWing id={1}", __session.ID, __id);
            __writer.Write(1); // __rpc_type_0

            try
            {
				Boolean __result;
                // No SuccessLog call follows the handler. A successful request is visible only in
                // the Debug reply log and in the reply itself.
                __result = _handler.EquipWing((PokemonPlayer)__session.GetSession(), __id);

                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                // ExceptionLog is not invoked on this path. The Error log line and the -1 reply
                // are the only traces of the failure.
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            PerfStatistic.AddItem("IGameService.EquipWing", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads an int id and an int count and replies with a PlayerOrna. UpgradeOrna_46 uses the
		/// same result type and argument shape.
		/// </summary>
		private void UpgradeWing_44(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
			int __count;
            __reader.Read(out __id);
            __reader.Read(out __count);
            Log.Debug("Request({0}): UpgradeWing id={1}, count={2}", __session.ID, __id, __count);
            __writer.Write(1); // __rpc_type_0

            try
            {
				PlayerOrna __result;
                // The hooks receive the id and count under the names id and count, matching the
                // wire order in which they were read.
                __result = _handler.UpgradeWing((PokemonPlayer)__session.GetSession(), __id, __count);
                SuccessLog?.Invoke(__session.GetSession(), "升级翅膀", new { id = __id, count = __count }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "升级翅膀", new object[] { __id, __count }, e);
            }

            PerfStatistic.AddItem("IGameService.UpgradeWing", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Follows the same shape as EquipWing_43: it reads one int, replies with a Boolean and
		/// invokes neither hook.
		/// </summary>
		private void EquipOrna_45(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
            __reader.Read(out __id);
            Log.Debug("Request({0}): EquipOrna id={1}", __session.ID, __id);
            __writer.Write(1); // __rpc_type_0

            try
            {
				Boolean __result;
                // The handler's Boolean is written directly. A false result and a ServiceException
                // reach the client as different reply shapes.
                __result = _handler.EquipOrna((PokemonPlayer)__session.GetSession(), __id);

                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                // As in EquipWing_43, only the Error log records an unexpected exception here.
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            PerfStatistic.AddItem("IGameService.EquipOrna", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads an int id and an int count and replies with a PlayerOrna. Apart from the handler
		/// method, the hook label and the PerfStatistic key, it is identical to UpgradeWing_44.
		/// </summary>
		private void UpgradeOrna_46(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
			int __count;
            __reader.Read(out __id);
            __reader.Read(out __count);
            Log.Debug("Request({0}): UpgradeOrna id={1}, count={2}", __session.ID, __id, __count);
            __writer.Write(1); // __rpc_type_0

            try
            {
				PlayerOrna __result;
                __result = _handler.UpgradeOrna((PokemonPlayer)__session.GetSession(), __id, __count);
                SuccessLog?.Invoke(__session.GetSession(), "升级头饰", new { id = __id, count = __count }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "升级头饰", new object[] { __id, __count }, e);
            }

            PerfStatistic.AddItem("IGameService.UpgradeOrna", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Takes no arguments and replies with a bool. It invokes neither hook, so outcomes appear
		/// only in the debug log, the Error log and the reply.
		/// </summary>
		private void OpenFollowSlot_47(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): OpenFollowSlot ", __session.ID);
            __writer.Write(1); // __rpc_type_0

            try
            {
				// bool and Boolean name the same type, so this reply is encoded the same way as
				// the Boolean replies in the other methods.
				bool __result;
                __result = _handler.OpenFollowSlot((PokemonPlayer)__session.GetSession());

                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            PerfStatistic.AddItem("IGameService.OpenFollowSlot", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads an int id and an int count and replies with a PlayerEquip, in the same order and
		/// shape as UpgradePlayerEquip_41.
		/// </summary>
		private void RefinePlayerEquip_48(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
			int __count;
            __reader.Read(out __id);
            __reader.Read(out __count);
            Log.Debug("Request({0}): RefinePlayerEquip id={1}, count={2}", __session.ID, __id, __count);
            __writer.Write(1); // __rpc_type_0

            try
            {
				PlayerEquip __result;
                __result = _handler.RefinePlayerEquip((PokemonPlayer)__session.GetSession(), __id, __count);
                // This method's hook label differs from the one used by EnchantingPlayerEquip_42,
                // so the two can be told apart in the hook output.
                SuccessLog?.Invoke(__session.GetSession(), "玩家装备附魔精炼", new { id = __id, count = __count }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "玩家装备附魔精炼", new object[] { __id, __count }, e);
            }

            PerfStatistic.AddItem("IGameService.RefinePlayerEquip", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads one int id and replies with a BuyShopItemRet, so the client must decode this reply
		/// using that type's layout.
		/// </summary>
		private void REvolve_49(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
            __reader.Read(out __id);
            Log.Debug("Request({0}): REvolve id={1}", __session.ID, __id);
            __writer.Write(1); // __rpc_type_0

            try
            {
				BuyShopItemRet __result;
                // Only the id crosses the wire. Everything else the handler needs comes from the
                // PokemonPlayer session.
                __result = _handler.REvolve((PokemonPlayer)__session.GetSession(), __id);
                SuccessLog?.Invoke(__session.GetSession(), "超进化进阶", new { id = __id }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "超进化进阶", new object[] { __id }, e);
            }

            PerfStatistic.AddItem("IGameService.REvolve", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads one int id and replies with a GashaponRet. Any failure in the handler produces an
		/// error reply instead of the GashaponRet.
		/// </summary>
		private void Gashapon_50(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __id;
            __reader.Read(out __id);
            Log.Debug("Request({0}): Gashapon id={1}", __session.ID, __id);
            __writer.Write(1); // __rpc_type_0

            try
            {
				GashaponRet __result;
                __result = _handler.Gashapon((PokemonPlayer)__session.GetSession(), __id);
                // The hook receives the same GashaponRet instance that is serialized next.
                SuccessLog?.Invoke(__session.GetSession(), "扭蛋", new { id = __id }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "扭蛋", new object[] { __id }, e);
            }

            PerfStatistic.AddItem("IGameService.Gashapon", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads five values in fixed wire order: seed, level, win, the pokemons list and the ops
		/// list. It replies with a BattleEndRet.
		/// </summary>
		private void EndBattle_51(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			int __seed;
			int __level;
			bool __win;
			List<int> __pokemons;
			List<BattleOperation> __ops;
            __reader.Read(out __seed);
            __reader.Read(out __level);
            __reader.Read(out __win);
            __reader.Read(out __pokemons);
            // The ops list is the last value in the request. Each BattleOperation is decoded by
            // the reader's list overload before the handler runs.
            __reader.Read(out __ops);
            // Both lists are passed to the debug log lazily, while the three scalar values are
            // formatted directly.
            Log.Debug("Request({0}): EndBattle seed={1}, level={2}, win={3}, pokemons={4}, ops={5}", __session.ID, __seed, __level, __win, Log.FormatObjectLazy(__pokemons), Log.FormatObjectLazy(__ops));
            __writer.Write(1); // __rpc_type_0

            try
            {
				BattleEndRet __result;
                // All five decoded values are passed to the handler in the order they were read.
                // Any check against the seed or the ops is left to the handler.
                __result = _handler.EndBattle((PokemonPlayer)__session.GetSession(), __seed, __level, __win, __pokemons, __ops);
                SuccessLog?.Invoke(__session.GetSession(), "战斗结算", new { seed = __seed, level = __level, win = __win, pokemons = __pokemons, ops = __ops }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                // The exception array keeps the five arguments in parameter order, so array index
                // 4 holds the ops list.
                ExceptionLog?.Invoke(__session.GetSession(), "战斗结算", new object[] { __seed, __level, __win, __pokemons, __ops }, e);
            }

            PerfStatistic.AddItem("IGameService.EndBattle", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Reads a single bool and replies with a BattleEndRet, the same result type that
		/// EndBattle_51 returns.
		/// </summary>
		private void EndTowerBattle_52(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
			bool __win;
            __reader.Read(out __win);
            Log.Debug("Request({0}): EndTowerBattle win={1}", __session.ID, __win);
            __writer.Write(1); // __rpc_type_0

            try
            {
				BattleEndRet __result;
                // The win flag is the only input taken from the client. Everything else comes from
                // the session's player.
                __result = _handler.EndTowerBattle((PokemonPlayer)__session.GetSession(), __win);
                SuccessLog?.Invoke(__session.GetSession(), "地底挑战结算", new { win = __win }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "地底挑战结算", new object[] { __win }, e);
            }

            PerfStatistic.AddItem("IGameService.EndTowerBattle", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Takes no arguments and replies with a bool. Unlike OpenFollowSlot_47, it does invoke
		/// both hooks, each with an empty argument set.
		/// </summary>
		private void BackTower_53(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): BackTower ", __session.ID);
            __writer.Write(1); // __rpc_type_0

            try
            {
				bool __result;
                // Because nothing is read from the stream, nothing can fail before the try. The
                // reply is always written unless the final connection write itself throws.
                __result = _handler.BackTower((PokemonPlayer)__session.GetSession());
                SuccessLog?.Invoke(__session.GetSession(), "地底挑战后撤", new { }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, __result);
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "地底挑战后撤", new object[] {  }, e);
            }

            PerfStatistic.AddItem("IGameService.BackTower", (int)__tc.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
		
		/// <summary>
		/// Takes no arguments and replies with a single Item. The hooks receive an empty anonymous
		/// object and an empty array.
		/// </summary>
		private void StartOnhookLegendary_54(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __tc = TimeCounter.BeginNew();
            var __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): StartOnhookLegendary ", __session.ID);
            __writer.Write(1); // __rpc_type_0

            try
            {
				Item __result;
                __result = _handler.StartOnhookLegendary((PokemonPlayer)__session.GetSession());
                SuccessLog?.Invoke(__session.GetSession(), "开始挂机神兽", new { }, __result);
                __writer.Write(0);
			    Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__result));
                // The Item result is written after the 0 status using the writer's overload for
                // that type.
                __writer.Write(__result);
            }
            catch (ServiceException se)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, se.ErrCode, se.Message);
                WriteErrorReply(__writer, se.ErrCode, se.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "开始挂机神兽", new object[] {  }, e);
            }

            PerfStatistic.AddItem("IGameService.StartOnhookLegendary", (int)__tc.End());
            // As in every method here, the connection write is the last step and happens once per
            // request, after the timing has been recorded.
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
    }
}
