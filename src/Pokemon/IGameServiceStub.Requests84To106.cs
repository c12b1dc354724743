/*
 * Decodes a block of game requests and answers each one on the session's connection. Each private
 * method reads its arguments from the reader and calls the matching method on _handler with the
 * session's PokemonPlayer. It then writes one reply: an int 1, followed either by a 0 status and
 * the result, or by what WriteErrorReply emits for the failure. Each method times itself and
 * records the elapsed time in PerfStatistic under "IGameService." plus the method name. The
 * methods from StartHunt_84 through SweepFam_93 also call the optional SuccessLog and ExceptionLog
 * hooks; the rest do not.
 */
using System;
using System.Collections.Generic;
using EasyGame;
namespace Pokemon
{
    public partial class IGameServiceStub : global::EasyGame.StubBase
    {
        
        /// <summary>
        /// Reads an int id and then a bool useSuccedaneum. The client must write them in that
        /// order, because the read order is the only thing that defines the request layout. On
        /// success the reply is 1, 0, then the bool returned by the handler.
        /// </summary>
        private void StartHunt_84(ISession __session, BinaryStreamReader __reader)
        {
            // The timer starts before any argument is decoded. The figure given to PerfStatistic
            // therefore covers decoding, the handler call and building the reply, but not the
            // final connection write.
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            // Each request gets its own writer, so no reply bytes are shared between calls. Each
            // reply runs from the start of the buffer up to Position.
            var __output = new BinaryStreamWriter();
            int id;
            // The argument reads sit outside the try block. If a read throws, no reply is built or
            // sent, and the exception leaves this method.
            __reader.Read(out id);
            bool useSuccedaneum;
            __reader.Read(out useSuccedaneum);
            Log.Debug("Request({0}): StartHunt id={1}, useSuccedaneum={2}", __session.ID, id, useSuccedaneum);
            // This 1 is written before the outcome is known. It therefore comes first in every
            // reply from this file, whether the request succeeds or fails.
            __output.Write(1);
            try
            {
                // The session cast is inside the try block. A session that is not a PokemonPlayer
                // becomes the generic -1 reply rather than escaping the handler.
                bool __ret = _handler.StartHunt((global::Pokemon.PokemonPlayer)__session.GetSession(), id, useSuccedaneum);
                // SuccessLog runs only when something is subscribed, and it runs before the 0
                // status is written. It receives the arguments as an anonymous object, while
                // ExceptionLog gets them as an object[] in the same order. If SuccessLog throws,
                // control moves to a catch block even though the handler has already run.
                SuccessLog?.Invoke(__session.GetSession(), "进入狩猎区", new { id, useSuccedaneum }, __ret);
                // The 0 status is written only after both the handler and SuccessLog have
                // returned. A throw from either one leaves just the leading 1 in the buffer before
                // WriteErrorReply appends the error.
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                // A bool result goes straight to the writer. Object results in other methods go
                // through Pokemon_ProtocolSerializeExtension instead.
                __output.Write(__ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                // A ServiceException brings its own code and message, and both are passed to the
                // client unchanged. It is logged only at debug level and is not reported to
                // ExceptionLog.
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                // Every other exception becomes code -1 with a fixed message, and the details go
                // only to the server log. This catch must stay after the ServiceException one,
                // because C# rejects a catch clause that an earlier, more general clause already
                // covers.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                // ExceptionLog is called after the error reply is already in the buffer. It
                // receives the decoded arguments as an object[].
                ExceptionLog?.Invoke(__session.GetSession(), "进入狩猎区", new object[] { id, useSuccedaneum }, ___e);
            }
            // The elapsed time is cast to int and recorded under this method's own key. Each
            // method in this file keeps a separate PerfStatistic entry.
            EasyGame.PerfStatistic.AddItem("IGameService.StartHunt", (int)__timer.End());
            // Only the first Position bytes of Buffer are sent. After any of the paths above, that
            // is exactly one reply for the request.
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Reads pmId and then itemId as ints. The reply body is a PmInfoData, written after the 0
        /// status.
        /// </summary>
        private void Hunt_85(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            int pmId;
            __reader.Read(out pmId);
            int itemId;
            __reader.Read(out itemId);
            Log.Debug("Request({0}): Hunt pmId={1}, itemId={2}", __session.ID, pmId, itemId);
            __output.Write(1);
            try
            {
                global::Pokemon.PmInfoData __ret = _handler.Hunt((global::Pokemon.PokemonPlayer)__session.GetSession(), pmId, itemId);
                SuccessLog?.Invoke(__session.GetSession(), "抓捕宝可梦", new { pmId, itemId }, __ret);
                __output.Write(0);
                // The object result is logged through FormatObjectLazy, while bool and int results
                // elsewhere are passed to Log.Debug directly.
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                // The serializer overload is chosen by the static type of __ret. If the handler's
                // return type changes, a different Write overload will be bound here.
                global::Pokemon.Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "抓捕宝可梦", new object[] { pmId, itemId }, ___e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.Hunt", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Decodes itemId and itemCount as two ints and replies with the bool from
        /// _handler.BuyItem. Nothing here checks the range, so zero or negative counts reach the
        /// handler unchanged.
        /// </summary>
        private void BuyItem_86(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            int itemId;
            __reader.Read(out itemId);
            int itemCount;
            __reader.Read(out itemCount);
            Log.Debug("Request({0}): BuyItem itemId={1}, itemCount={2}", __session.ID, itemId, itemCount);
            __output.Write(1);
            try
            {
                bool __ret = _handler.BuyItem((global::Pokemon.PokemonPlayer)__session.GetSession(), itemId, itemCount);
                // This SuccessLog call and the ExceptionLog call below use the same label text.
                // Both outcomes of this request type are therefore logged under one label.
                SuccessLog?.Invoke(__session.GetSession(), "直接购买道具", new { itemId, itemCount }, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "直接购买道具", new object[] { itemId, itemCount }, ___e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.BuyItem", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Uses the same argument layout as BuyItem_86, with two ints: id, then count. The reply
        /// body is a BuyShopItemRet object instead of a bool.
        /// </summary>
        private void BuyTowerShopItem_87(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            int id;
            __reader.Read(out id);
            int count;
            __reader.Read(out count);
            Log.Debug("Request({0}): BuyTowerShopItem id={1}, count={2}", __session.ID, id, count);
            __output.Write(1);
            try
            {
                global::Pokemon.BuyShopItemRet __ret = _handler.BuyTowerShopItem((global::Pokemon.PokemonPlayer)__session.GetSession(), id, count);
                SuccessLog?.Invoke(__session.GetSession(), "购买地底商城物品", new { id, count }, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                // BuyShopItemRet is serialized through the protocol extension, the same way as the
                // other object results in this file.
                global::Pokemon.Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "购买地底商城物品", new object[] { id, count }, ___e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.BuyTowerShopItem", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Takes a single int lv and replies with the FamLvInfo the handler returns for it.
        /// </summary>
        private void EnterFam_88(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            int lv;
            __reader.Read(out lv);
            Log.Debug("Request({0}): EnterFam lv={1}", __session.ID, lv);
            __output.Write(1);
            try
            {
                global::Pokemon.FamLvInfo __ret = _handler.EnterFam((global::Pokemon.PokemonPlayer)__session.GetSession(), lv);
                SuccessLog?.Invoke(__session.GetSession(), "进入秘境层", new { lv }, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                // The FamLvInfo goes through the protocol extension's overload for that type.
                global::Pokemon.Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "进入秘境层", new object[] { lv }, ___e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.EnterFam", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Takes an int num and replies with an int.
        /// </summary>
        private void FamDice_89(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            int num;
            __reader.Read(out num);
            Log.Debug("Request({0}): FamDice num={1}", __session.ID, num);
            __output.Write(1);
            try
            {
                int __ret = _handler.FamDice((global::Pokemon.PokemonPlayer)__session.GetSession(), num);
                SuccessLog?.Invoke(__session.GetSession(), "秘境掷筛子", new { num }, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                // The int result uses the same Write(int) overload as the 1 and 0 markers written
                // earlier in this reply. The client tells them apart only by their position.
                __output.Write(__ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "秘境掷筛子", new object[] { num }, ___e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.FamDice", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Reads a bool win and then an int click, and replies with a BattleEndRet.
        /// EndActivityBattle_92 and SweepFam_93 return the same type, so all three share one
        /// serializer overload.
        /// </summary>
        private void FamEventLoot_90(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            bool win;
            __reader.Read(out win);
            int click;
            __reader.Read(out click);
            Log.Debug("Request({0}): FamEventLoot win={1}, click={2}", __session.ID, win, click);
            __output.Write(1);
            try
            {
                global::Pokemon.BattleEndRet __ret = _handler.FamEventLoot((global::Pokemon.PokemonPlayer)__session.GetSession(), win, click);
                SuccessLog?.Invoke(__session.GetSession(), "秘境事件结束", new { win, click }, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                global::Pokemon.Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "秘境事件结束", new object[] { win, click }, ___e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.FamEventLoot", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Reads nothing from the request body and leaves __reader untouched. The reply is 1, 0 and
        /// the handler's bool.
        /// </summary>
        private void BuyActivityBattleCount_91(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            Log.Debug("Request({0}): BuyActivityBattleCount ", __session.ID);
            __output.Write(1);
            try
            {
                bool __ret = _handler.BuyActivityBattleCount((global::Pokemon.PokemonPlayer)__session.GetSession());
                // Even with no arguments, SuccessLog receives an empty anonymous object and
                // ExceptionLog an empty array, so the hooks are called with the same shapes as
                // elsewhere.
                SuccessLog?.Invoke(__session.GetSession(), "购买碎片BOSS次数", new { }, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "购买碎片BOSS次数", new object[] { }, ___e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.BuyActivityBattleCount", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Reads win as a bool and then cfgId as an int. The debug line prints cfgId under the
        /// label id, so log searches need that name.
        /// </summary>
        private void EndActivityBattle_92(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            bool win;
            __reader.Read(out win);
            int cfgId;
            __reader.Read(out cfgId);
            Log.Debug("Request({0}): EndActivityBattle win={1}, id={2}", __session.ID, win, cfgId);
            __output.Write(1);
            try
            {
                // On success the BattleEndRet is written with the same overload as in
                // FamEventLoot_90.
                global::Pokemon.BattleEndRet __ret = _handler.EndActivityBattle((global::Pokemon.PokemonPlayer)__session.GetSession(), win, cfgId);
                SuccessLog?.Invoke(__session.GetSession(), "碎片BOSS结算", new { win, cfgId }, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                global::Pokemon.Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "碎片BOSS结算", new object[] { win, cfgId }, ___e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.EndActivityBattle", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Takes no arguments and, like FamEventLoot_90, replies with a BattleEndRet.
        /// </summary>
        private void SweepFam_93(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            Log.Debug("Request({0}): SweepFam ", __session.ID);
            __output.Write(1);
            try
            {
                global::Pokemon.BattleEndRet __ret = _handler.SweepFam((global::Pokemon.PokemonPlayer)__session.GetSession());
                SuccessLog?.Invoke(__session.GetSession(), "秘境扫荡", new { }, __ret);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                global::Pokemon.Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "秘境扫荡", new object[] { }, ___e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.SweepFam", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// The handler returns nothing, so a successful reply is only the 1 and 0 markers with no
        /// body. This method and all the ones after it call neither SuccessLog nor ExceptionLog.
        /// </summary>
        private void GMHelped_97(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            Log.Debug("Request({0}): GMHelped ", __session.ID);
            __output.Write(1);
            try
            {
                _handler.GMHelped((global::Pokemon.PokemonPlayer)__session.GetSession());
                // This 0 is the entire success payload.
                __output.Write(0);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                // A failure here is recorded only by the Log.Error line above, since no
                // ExceptionLog call follows.
                WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.GMHelped", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// This method is async void. The caller regains control at the first await that does not
        /// complete at once, and the reply is built and sent later in the continuation. The
        /// dispatcher receives no Task, so it cannot wait for the reply or observe this method
        /// finishing.
        /// </summary>
        private async void GetCommendFriends_98(ISession __session, BinaryStreamReader __reader)
        {
            // The timer spans the await. The recorded time therefore includes any waiting inside
            // the handler's task, not only work done on this thread.
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetCommendFriends ", __session.ID);
            __output.Write(1);
            try
            {
                // A task that faults is rethrown at the await. Its exception lands in the same
                // catch blocks as a synchronous throw from the call or the cast.
                List<global::Pokemon.PlayerInfo> __ret = await _handler.GetCommendFriends((global::Pokemon.PokemonPlayer)__session.GetSession());
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                // The list goes to the writer's own list overload, not the protocol extension.
                // Whatever the handler returns, including null, is passed to that overload as is.
                __output.Write(__ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.GetCommendFriends", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Async like GetCommendFriends_98, but it returns a single FriendCommentRet instead of a
        /// list.
        /// </summary>
        private async void RefreshCommendFriends_99(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            Log.Debug("Request({0}): RefreshCommendFriends ", __session.ID);
            __output.Write(1);
            try
            {
                global::Pokemon.FriendCommentRet __ret = await _handler.RefreshCommendFriends((global::Pokemon.PokemonPlayer)__session.GetSession());
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                // The single object result is serialized through the Pokemon protocol extension.
                global::Pokemon.Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.RefreshCommendFriends", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Async with no arguments. It returns a list of PlayerInfo, written the same way as in
        /// GetCommendFriends_98.
        /// </summary>
        private async void LoadFriendNotices_100(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            Log.Debug("Request({0}): LoadFriendNotices ", __session.ID);
            __output.Write(1);
            try
            {
                List<global::Pokemon.PlayerInfo> __ret = await _handler.LoadFriendNotices((global::Pokemon.PokemonPlayer)__session.GetSession());
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                // The list overload of the writer serializes the PlayerInfo entries.
                __output.Write(__ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.LoadFriendNotices", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Synchronous. It takes one PlayerKey fkey, decoded by the Game protocol extension, and
        /// replies with the markers only.
        /// </summary>
        private void IgnoreFriendNotice_102(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            global::Game.PlayerKey fkey;
            // The PlayerKey is constructed before the read because C# requires a ref argument to
            // be definitely assigned. The Read call then fills it in or replaces it.
            fkey = new global::Game.PlayerKey();
            global::Game.Game_ProtocolSerializeExtension.Read(__reader, ref fkey);
            // fkey is an object, so it is logged through FormatObjectLazy like the object results.
            Log.Debug("Request({0}): IgnoreFriendNotice fkey={1}", __session.ID, Log.FormatObjectLazy(fkey));
            __output.Write(1);
            try
            {
                // The decoded key is passed to the handler exactly as read, with no check here.
                _handler.IgnoreFriendNotice((global::Pokemon.PokemonPlayer)__session.GetSession(), fkey);
                __output.Write(0);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.IgnoreFriendNotice", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Async with the same shape as LoadFriendNotices_100, except the list holds FriendInfo
        /// entries.
        /// </summary>
        private async void LoadFriends_104(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            Log.Debug("Request({0}): LoadFriends ", __session.ID);
            __output.Write(1);
            try
            {
                // The await hands back the list once the handler's task completes. Only then are
                // the 0 status and the list written.
                List<global::Pokemon.FriendInfo> __ret = await _handler.LoadFriends((global::Pokemon.PokemonPlayer)__session.GetSession());
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.LoadFriends", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Uses the same decoding and reply layout as IgnoreFriendNotice_102: one PlayerKey in,
        /// markers only out.
        /// </summary>
        private void RemoveFriend_105(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            global::Game.PlayerKey fkey;
            fkey = new global::Game.PlayerKey();
            global::Game.Game_ProtocolSerializeExtension.Read(__reader, ref fkey);
            Log.Debug("Request({0}): RemoveFriend fkey={1}", __session.ID, Log.FormatObjectLazy(fkey));
            __output.Write(1);
            try
            {
                // The handler returns nothing, so success is signalled only by the 0 written next.
                _handler.RemoveFriend((global::Pokemon.PokemonPlayer)__session.GetSession(), fkey);
                __output.Write(0);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.RemoveFriend", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
        
        /// <summary>
        /// Reads one int id and replies with the handler's bool. Unlike the bool handlers from
        /// StartHunt_84 to BuyActivityBattleCount_91, it calls neither SuccessLog nor ExceptionLog.
        /// </summary>
        private void SetAssist_106(ISession __session, BinaryStreamReader __reader)
        {
            EasyGame.TimeCounter __timer = global::EasyGame.TimeCounter.BeginNew();
            var __output = new BinaryStreamWriter();
            int id;
            __reader.Read(out id);
            Log.Debug("Request({0}): SetAssist id={1}", __session.ID, id);
            __output.Write(1);
            try
            {
                bool __ret = _handler.SetAssist((global::Pokemon.PokemonPlayer)__session.GetSession(), id);
                __output.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                // The bool result is written directly after the 0 status, as in StartHunt_84.
                __output.Write(__ret);
            }
            catch (global::EasyGame.ServiceException ___e)
            {
                global::EasyGame.Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ___e.ErrCode, ___e.Message);
                WriteErrorReply(__output, ___e.ErrCode, ___e.Message);
            }
            catch (Exception ___e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ___e.Message, ___e.StackTrace);
                WriteErrorReply(__output, -1, "generic service error.");
            }
            // Timing is recorded before the send, the same order as in every other method here.
            EasyGame.PerfStatistic.AddItem("IGameService.SetAssist", (int)__timer.End());
            __session.Connection.Write(__output.Buffer, __output.Position);
            return;
        }
    }
}
