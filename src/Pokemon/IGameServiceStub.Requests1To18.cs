/*
 * Turns incoming remote calls for the game service into calls on _handler and sends each result
 * back over the session's connection. Each method reads any arguments from the request reader in a
 * fixed order and builds a reply in a new BinaryStreamWriter that starts with packet type 1. On
 * success it then writes status 0 and the handler's return value; if the handler throws, it passes
 * an error code and message to WriteErrorReply instead. Each method then records its elapsed time
 * in PerfStatistic under "IGameService." plus its request name, and writes the reply bytes to the
 * connection. Most methods also report outcomes to the optional SuccessLog and ExceptionLog
 * callbacks, and Login, CreateRole and GetMails await asynchronous handlers.
 */
using System;
using System.Collections.Generic;
using EasyGame;
using Enum = System.Enum;
namespace Pokemon
{
    public partial class IGameServiceStub : EasyGame.StubBase
    {

        /// <summary>
        /// Handles the login request, which reads no arguments beyond the session itself. Being
        /// async void, it gives no task back to its caller: if the handler's task has not finished,
        /// control returns to the dispatcher at the await, and the reply is written only when the
        /// task completes. A fault in that task surfaces at the await and is caught by the catch
        /// blocks below.
        /// </summary>
        async private void Login_1(ISession __session, BinaryStreamReader __reader)
        {
            // Started first so the duration recorded in PerfStatistic spans the whole awaited
            // handler call, not just the synchronous part before the await.
            var __timer = TimeCounter.BeginNew();
            // A fresh writer per request means no reply bytes are shared between concurrent
            // requests on this stub.
            BinaryStreamWriter __output = new BinaryStreamWriter();
            Log.Debug("Request({0}): {1} ", __session.ID, "Login");    
            // Written before the try, so both the success reply and the error reply begin with
            // this value.
            __output.Write(1);        // packet type : rpc_reply 
            try {
                // The session object is cast to PokemonPlayer inside the try; a session of any
                // other type raises InvalidCastException, which the general catch turns into a -1
                // reply.
                var __ret = await _handler.Login((PokemonPlayer)__session.GetSession());
                // Status 0 is written only after the handler has returned, so a call that throws
                // never has this status in its reply.
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                // A ServiceException carries an application error code and message that are passed
                // on to the client; it is logged only at debug level, as an expected outcome
                // rather than an internal error.
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        // The code and message go into the same writer, after the packet type already
    	        // written above.
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                // Any other exception is logged as an error with its stack trace, but the client
                // only receives code -1 and a fixed message, never the exception text.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
            }
            // Reached after either branch, so failed requests are timed as well; the elapsed value
            // from the timer is cast to int before being stored.
            PerfStatistic.AddItem("IGameService.Login", (int)__timer.End());         
			// Position is passed as the length, so only the bytes written for this reply are sent,
			// whatever the capacity of the underlying buffer.
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Handles role creation with a string and two integers. Its arguments are read before the
        /// try block, so a failure while reading is not turned into an error reply by the catch
        /// blocks below.
        /// </summary>
        async private void CreateRole_2(ISession __session, BinaryStreamReader __reader)
        {
            // For this and the other methods that take arguments, the timer also covers decoding
            // them from the reader.
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            // The three values are read in this exact order; the client must write name, role and
            // pm in the same order, or role and pm would be swapped without any error.
            System.String name; __reader.Read(out name); 
            System.Int32 role; __reader.Read(out role); 
            System.Int32 pm; __reader.Read(out pm); 
            // Arguments are logged before the handler runs, so the debug log keeps the request
            // even when the handler then fails.
            Log.Debug("Request({0}): {1} name={2}, role={3}, pm={4}", __session.ID, "CreateRole", name, role, pm);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                // Awaited like Login; like Login and GetMails, this request reports to neither
                // SuccessLog nor ExceptionLog.
                var __ret = await _handler.CreateRole((PokemonPlayer)__session.GetSession(), name, role, pm);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.CreateRole", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// A synchronous handler: the handler call, logging and the reply write all finish before
        /// this method returns to the dispatcher.
        /// </summary>
        private void OnhookCatchPm_3(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 pmId; __reader.Read(out pmId); 
            Log.Debug("Request({0}): {1} pmId={2}", __session.ID, "OnhookCatchPm", pmId);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.OnhookCatchPm((PokemonPlayer)__session.GetSession(), pmId);
                // SuccessLog is optional and is invoked only when set; it receives the session, a
                // label string, the arguments as an anonymous object with named members, and the
                // result. It runs before status 0 is written, so an exception thrown inside it
                // goes to the general catch and the client receives the -1 reply.
                SuccessLog?.Invoke(__session.GetSession(), "挂机抓宠", new {pmId}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                // ExceptionLog is called only from the general catch, after the error reply has
                // been written; ServiceException outcomes are not reported to it. Arguments are
                // passed here as a positional object array rather than an anonymous object.
                ExceptionLog?.Invoke(__session.GetSession(), "挂机抓宠", new object[] {pmId}, __e);
            }
            PerfStatistic.AddItem("IGameService.OnhookCatchPm", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Receives a whole Item object decoded by the reader, rather than an id, and passes it
        /// straight to the handler.
        /// </summary>
        private void OnhookGetItem_4(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            Item item; __reader.Read(out item); 
            // The Item argument goes through Log.FormatObjectLazy, as the other structured
            // arguments in this class do, while plain integers and strings are logged directly.
            Log.Debug("Request({0}): {1} item={2}", __session.ID, "OnhookGetItem", Log.FormatObjectLazy(item));    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.OnhookGetItem((PokemonPlayer)__session.GetSession(), item);
                // The Item object itself is placed in the anonymous object, so the callback sees
                // the decoded value as received.
                SuccessLog?.Invoke(__session.GetSession(), "挂机获得物品", new {item}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "挂机获得物品", new object[] {item}, __e);
            }
            PerfStatistic.AddItem("IGameService.OnhookGetItem", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Reads a single integer named itemId, which the debug line prints under the key item
        /// rather than itemId.
        /// </summary>
        private void GetOnhook_5(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 itemId; __reader.Read(out itemId); 
            Log.Debug("Request({0}): {1} item={2}", __session.ID, "GetOnhook", itemId);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.GetOnhook((PokemonPlayer)__session.GetSession(), itemId);
                SuccessLog?.Invoke(__session.GetSession(), "领取挂机", new {itemId}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                // Uses the same label string as the SuccessLog call above, so success and failure
                // entries for this request share it.
                ExceptionLog?.Invoke(__session.GetSession(), "领取挂机", new object[] {itemId}, __e);
            }
            PerfStatistic.AddItem("IGameService.GetOnhook", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Reads slot first and then id; the client must send them in that order, and they are
        /// passed to the handler in the same order.
        /// </summary>
        private void SetFollow_6(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 slot; __reader.Read(out slot); 
            System.Int32 id; __reader.Read(out id); 
            Log.Debug("Request({0}): {1} slot={2}, id={3}", __session.ID, "SetFollow", slot, id);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.SetFollow((PokemonPlayer)__session.GetSession(), slot, id);
                SuccessLog?.Invoke(__session.GetSession(), "设置挂机跟随宝可梦", new {slot, id}, __ret);
                __output.Write(0);    // error code  : success 
                // From here on, several methods pass the result to the log directly rather than
                // through FormatObjectLazy.
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                // Both values go into the array in read order, slot then id.
                ExceptionLog?.Invoke(__session.GetSession(), "设置挂机跟随宝可梦", new object[] {slot, id}, __e);
            }
            PerfStatistic.AddItem("IGameService.SetFollow", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Follows the same flow as SetFollow with a single id argument, reporting to both optional
        /// callbacks under its own label.
        /// </summary>
        private void SetOnhookMap_7(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 id; __reader.Read(out id); 
            Log.Debug("Request({0}): {1} id={2}", __session.ID, "SetOnhookMap", id);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.SetOnhookMap((PokemonPlayer)__session.GetSession(), id);
                SuccessLog?.Invoke(__session.GetSession(), "设置挂机地图", new {id}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "设置挂机地图", new object[] {id}, __e);
            }
            PerfStatistic.AddItem("IGameService.SetOnhookMap", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// The handler returns nothing, so a successful reply holds only the packet type and status
        /// 0, and there is no reply debug line.
        /// </summary>
        private void SetIcon_8(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.String icon; __reader.Read(out icon); 
            Log.Debug("Request({0}): {1} icon={2}", __session.ID, "SetIcon", icon);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                 // No SuccessLog or ExceptionLog call is made for this request, on success or on
                 // failure.
                 _handler.SetIcon((PokemonPlayer)__session.GetSession(), icon);
                __output.Write(0);    // error code  : success 
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.SetIcon", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Takes one formation number, forwards the handler's result to the client and reports to
        /// both optional callbacks.
        /// </summary>
        private void UpgradeFormation_9(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 formation; __reader.Read(out formation); 
            Log.Debug("Request({0}): {1} formation={2}", __session.ID, "UpgradeFormation", formation);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.UpgradeFormation((PokemonPlayer)__session.GetSession(), formation);
                SuccessLog?.Invoke(__session.GetSession(), "升级出战阵容", new {formation}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "升级出战阵容", new object[] {formation}, __e);
            }
            PerfStatistic.AddItem("IGameService.UpgradeFormation", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Reads a formation number and then a list of GridConfig entries decoded by the reader;
        /// the list is handed to the handler exactly as read.
        /// </summary>
        private void SetFormationConfig_10(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 formation; __reader.Read(out formation); 
            // The whole list is read in one call, so its length and element layout are decided by
            // the reader, not by this method.
            List<GridConfig> config; __reader.Read(out config); 
            Log.Debug("Request({0}): {1} formation={2}, config={3}", __session.ID, "SetFormationConfig", formation, Log.FormatObjectLazy(config));    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                // Unlike the neighbouring formation and team requests, this one reports to neither
                // SuccessLog nor ExceptionLog.
                var __ret =  _handler.SetFormationConfig((PokemonPlayer)__session.GetSession(), formation, config);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.SetFormationConfig", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Reads three integers in order: pmID, replacedSkillSlot, then skillID. UseSkillBook reads
        /// the same three-integer layout, with a skill book id as the third value.
        /// </summary>
        private void MasterSkill_11(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 pmID; __reader.Read(out pmID); 
            System.Int32 replacedSkillSlot; __reader.Read(out replacedSkillSlot); 
            System.Int32 skillID; __reader.Read(out skillID); 
            Log.Debug("Request({0}): {1} pmID={2}, replacedSkillSlot={3}, skillID={4}", __session.ID, "MasterSkill", pmID, replacedSkillSlot, skillID);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.MasterSkill((PokemonPlayer)__session.GetSession(), pmID, replacedSkillSlot, skillID);
                // All three arguments go into the anonymous object, so the callback can see each
                // of them by name.
                SuccessLog?.Invoke(__session.GetSession(), "替换升级获得技能", new {pmID, replacedSkillSlot, skillID}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "替换升级获得技能", new object[] {pmID, replacedSkillSlot, skillID}, __e);
            }
            PerfStatistic.AddItem("IGameService.MasterSkill", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Mirrors MasterSkill step for step, except that the third integer is passed on to the
        /// handler's UseSkillBook.
        /// </summary>
        private void UseSkillBook_12(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 pmID; __reader.Read(out pmID); 
            System.Int32 replacedSkillSlot; __reader.Read(out replacedSkillSlot); 
            System.Int32 skillBookID; __reader.Read(out skillBookID); 
            Log.Debug("Request({0}): {1} pmID={2}, replacedSkillSlot={3}, skillBookID={4}", __session.ID, "UseSkillBook", pmID, replacedSkillSlot, skillBookID);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.UseSkillBook((PokemonPlayer)__session.GetSession(), pmID, replacedSkillSlot, skillBookID);
                SuccessLog?.Invoke(__session.GetSession(), "技能书学习技能", new {pmID, replacedSkillSlot, skillBookID}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "技能书学习技能", new object[] {pmID, replacedSkillSlot, skillBookID}, __e);
            }
            PerfStatistic.AddItem("IGameService.UseSkillBook", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Reads id before slot, the reverse of SetFollow's order; the client's write order must
        /// stay in step with this when either request changes.
        /// </summary>
        private void OffBattleTeam_13(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 id; __reader.Read(out id); 
            System.Int32 slot; __reader.Read(out slot); 
            Log.Debug("Request({0}): {1} id={2}, slot={3}", __session.ID, "OffBattleTeam", id, slot);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.OffBattleTeam((PokemonPlayer)__session.GetSession(), id, slot);
                SuccessLog?.Invoke(__session.GetSession(), "宝可梦下阵", new {id, slot}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "宝可梦下阵", new object[] {id, slot}, __e);
            }
            PerfStatistic.AddItem("IGameService.OffBattleTeam", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Takes a single GridConfig, the same type as the elements of SetFormationConfig's list,
        /// decoded here as one object.
        /// </summary>
        private void AddBattleTeam_14(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            GridConfig config; __reader.Read(out config); 
            Log.Debug("Request({0}): {1} config={2}", __session.ID, "AddBattleTeam", Log.FormatObjectLazy(config));    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.AddBattleTeam((PokemonPlayer)__session.GetSession(), config);
                // The config object itself is reported, as a named member here and as the single
                // array element in the ExceptionLog call below.
                SuccessLog?.Invoke(__session.GetSession(), "宝可梦上阵", new {config}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "宝可梦上阵", new object[] {config}, __e);
            }
            PerfStatistic.AddItem("IGameService.AddBattleTeam", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Reads targetId first and srcId second, while SwapPmSlot reads srcId first; the debug
        /// line labels them target and src.
        /// </summary>
        private void ReplaceBattleTeam_15(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 targetId; __reader.Read(out targetId); 
            System.Int32 srcId; __reader.Read(out srcId); 
            Log.Debug("Request({0}): {1} target={2}, src={3}", __session.ID, "ReplaceBattleTeam", targetId, srcId);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                // The two ids are passed to the handler in the order they were read, targetId then
                // srcId.
                var __ret =  _handler.ReplaceBattleTeam((PokemonPlayer)__session.GetSession(), targetId, srcId);
                SuccessLog?.Invoke(__session.GetSession(), "宝可梦替换上阵", new {targetId, srcId}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "宝可梦替换上阵", new object[] {targetId, srcId}, __e);
            }
            PerfStatistic.AddItem("IGameService.ReplaceBattleTeam", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Reads srcId then targetId and passes them to the handler in that order, logging them
        /// under src and target.
        /// </summary>
        private void SwapPmSlot_16(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 srcId; __reader.Read(out srcId); 
            System.Int32 targetId; __reader.Read(out targetId); 
            Log.Debug("Request({0}): {1} src={2}, target={3}", __session.ID, "SwapPmSlot", srcId, targetId);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.SwapPmSlot((PokemonPlayer)__session.GetSession(), srcId, targetId);
                SuccessLog?.Invoke(__session.GetSession(), "宝可梦交换槽位", new {srcId, targetId}, __ret);
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "宝可梦交换槽位", new object[] {srcId, targetId}, __e);
            }
            PerfStatistic.AddItem("IGameService.SwapPmSlot", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// The third async handler: no arguments are read, and the awaited result is logged through
        /// FormatObjectLazy before being written. As with Login, neither optional callback is
        /// called.
        /// </summary>
        async private void GetMails_17(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            Log.Debug("Request({0}): {1} ", __session.ID, "GetMails");    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                // The cast and the call both sit inside the try, so a faulted task or a session of
                // another type becomes an error reply.
                var __ret = await _handler.GetMails((PokemonPlayer)__session.GetSession());
                __output.Write(0);    // error code  : success 
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem("IGameService.GetMails", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

        /// <summary>
        /// Synchronous, unlike GetMails just above; it takes a single integer id and reports to
        /// both optional callbacks.
        /// </summary>
        private void GetMailItem_18(ISession __session, BinaryStreamReader __reader)
        {
            var __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
            System.Int32 id; __reader.Read(out id); 
            Log.Debug("Request({0}): {1} id={2}", __session.ID, "GetMailItem", id);    
            __output.Write(1);        // packet type : rpc_reply 
            try {
                var __ret =  _handler.GetMailItem((PokemonPlayer)__session.GetSession(), id);
                SuccessLog?.Invoke(__session.GetSession(), "收取邮件奖励", new {id}, __ret);
                __output.Write(0);    // error code  : success 
                // The result is formatted lazily for the debug log and then written after status
                // 0.
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch (ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);     
    	        WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}",  __session.ID, __e.Message, __e.StackTrace);
            	WriteErrorReply(__output, -1, "generic service error.");
                ExceptionLog?.Invoke(__session.GetSession(), "收取邮件奖励", new object[] {id}, __e);
            }
            // As in every method here, the timing is recorded and the reply sent whichever branch
            // ran.
            PerfStatistic.AddItem("IGameService.GetMailItem", (int)__timer.End());         
			__session.Connection.Write(__output.Buffer, __output.Position);                      
        }

    } // class IGameServiceStub
} // namespace Pokemon
