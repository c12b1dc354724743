/*
 * Decodes client requests and encodes their replies for a group of game operations, one handler
 * method per request. Each method reads its arguments from the BinaryStreamReader in a fixed order
 * and passes them, with the session's player cast to PokemonPlayer, to the matching method on
 * _handler. It then builds a reply in a fresh BinaryStreamWriter: a leading 1, followed by either
 * 0 and the serialized result or an error written by WriteErrorReply. Each call is timed into
 * PerfStatistic before the bytes go out on the session's connection. GetLevelInfo_766 is the only
 * asynchronous method; every other method finishes its reply before it returns.
 */
using System;
using System.Collections.Generic;
using EasyGame;
using Game;
using Pokemon.Protocol;

namespace Pokemon
{
    public partial class IGameServiceStub : StubBase
    {

        /// <summary>
        /// Declared async void, so the caller regains control at the await and cannot wait for or
        /// observe this request's completion; the reply is built and sent only when the handler's
        /// task finishes. A failed task rethrows at the await, inside the try, so it reaches the
        /// same two catches as a synchronous throw would.
        /// </summary>
        async void GetLevelInfo_766(ISession __session, BinaryStreamReader __reader)
         {
            // The timer starts before any decoding and stops just before the send, so the figure
            // covers the handler call, logging and serialization; for this method it also includes
            // all time spent waiting on the awaited task.
            TimeCounter __timer = TimeCounter.BeginNew();
            // A new writer per request means no reply state is shared between concurrent requests
            // on the same stub.
            BinaryStreamWriter __output = new BinaryStreamWriter();
			
            Log.Debug("Request({0}): GetLevelInfo ", __session.ID );
            
			// The leading 1 is written before the outcome is known, so both success and error
			// replies start with it; on success a 0 follows, and on failure WriteErrorReply
			// appends to this same writer.
			__output.Write( 1 );
            try { 
				
                // The cast sits inside the try, so a session object that is not a PokemonPlayer
                // throws InvalidCastException, which the general catch turns into a reply with
                // code -1.
                LevelDataRet __ret = await _handler.GetLevelInfo((PokemonPlayer)__session.GetSession()  );

				// The 0 comes only after the handler has returned, so when the handler throws, the
				// buffer holds just the leading 1 before the error reply is appended.
				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                // Single result objects go through the generated
                // Pokemon_ProtocolSerializeExtension.Write overload for their type; lists and
                // primitives elsewhere in this class use the writer's own Write overloads.
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                // ServiceException is the expected failure path: it is logged only at debug level,
                // and its own ErrCode and Message are passed to the client unchanged.
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                // Any other exception is logged at error level with its stack trace, but the
                // client receives only the fixed code -1 and a generic text, so internal exception
                // messages stay on the server.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            // Statistics are keyed by "IGameService." plus the operation name; the elapsed value
            // from End is cast to int before recording.
            PerfStatistic.AddItem( "IGameService.GetLevelInfo", (int)__timer.End() );
            // Reached on success and after both catches, so a reply is sent for every outcome of
            // the try. Only the first Position bytes are sent, because Buffer can be larger than
            // what was written.
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Takes no arguments, so the reader is never touched; it returns the same
        /// FragmentsShopInfo type as GetFragmentsShopInfo_770 and differs from it only in the
        /// handler method called.
        /// </summary>
        void RefreshFragmentsShop_767(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			
            Log.Debug("Request({0}): RefreshFragmentsShop ", __session.ID );
            
			__output.Write( 1 );
            try { 
				
                // A plain synchronous call, unlike GetLevelInfo_766, so the reply is fully written
                // and sent before this method returns to its caller.
                FragmentsShopInfo __ret = _handler.RefreshFragmentsShop((PokemonPlayer)__session.GetSession()  );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.RefreshFragmentsShop", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads two ints, id then itemId, and returns a BuyShopItemRet.
        /// </summary>
        void BuyPmFragment_768(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			// Arguments are read outside the try, in the order id then itemId, which must match
			// how the client encoded them. A read failure therefore propagates to this method's
			// caller rather than producing an error reply or a PerfStatistic entry.
			int id;
				__reader.Read( out id);
			int itemId;
				__reader.Read( out itemId);
            Log.Debug("Request({0}): BuyPmFragment id={1}, itemId={2}", __session.ID, id, itemId );
            
			__output.Write( 1 );
            try { 
				
                // Both values are passed on exactly as decoded; no range or existence check
                // happens in this layer.
                BuyShopItemRet __ret = _handler.BuyPmFragment((PokemonPlayer)__session.GetSession() , id, itemId );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.BuyPmFragment", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads a string and then an int, and replies with a bool.
        /// </summary>
        void GetMosdkGift_769(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			// The spelling packageNmae also appears in the debug log key below, so searches
			// through existing logs must use that spelling.
			string packageNmae;
				__reader.Read( out packageNmae);
			int type;
				__reader.Read( out type);
            Log.Debug("Request({0}): GetMosdkGift packageNmae={1}, type={2}", __session.ID, packageNmae, type );
            
			__output.Write( 1 );
            try { 
				
                // The bool result is returned directly by the handler with no wrapper object.
                bool __ret = _handler.GetMosdkGift((PokemonPlayer)__session.GetSession() , packageNmae, type );

				__output.Write( 0 );
				
				
                // Primitive results are logged as they are, while object and list results
                // elsewhere in this class pass through Log.FormatObjectLazy.
                Log.Debug("Reply({0}) {1}", __session.ID, __ret );
                // The bool uses the writer's own overload rather than a protocol extension.
                __output.Write( __ret );
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.GetMosdkGift", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads nothing and returns the current FragmentsShopInfo from the handler; the encoding
        /// on the wire matches RefreshFragmentsShop_767's because both use the same Write overload.
        /// </summary>
        void GetFragmentsShopInfo_770(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			
            Log.Debug("Request({0}): GetFragmentsShopInfo ", __session.ID );
            
			__output.Write( 1 );
            try { 
				
                FragmentsShopInfo __ret = _handler.GetFragmentsShopInfo((PokemonPlayer)__session.GetSession()  );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.GetFragmentsShopInfo", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads one int and replies with a list of PlayerGiftBag.
        /// </summary>
        void GetWbVipItem_771(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			int id;
				__reader.Read( out id);
            Log.Debug("Request({0}): GetWbVipItem id={1}", __session.ID, id );
            
			__output.Write( 1 );
            try { 
				
                List<PlayerGiftBag> __ret = _handler.GetWbVipItem((PokemonPlayer)__session.GetSession() , id );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                // List results use the writer's generic Write overload, which decides how the
                // count and the elements are encoded.
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.GetWbVipItem", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads teamId as an int and replies with a single Item.
        /// </summary>
        void ClearTreasureTime_772(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			int teamId;
				__reader.Read( out teamId);
            Log.Debug("Request({0}): ClearTreasureTime teamId={1}", __session.ID, teamId );
            
			__output.Write( 1 );
            try { 
				
                // teamId is forwarded unchecked; any validation or ServiceException for an unknown
                // team has to come from the handler.
                Item __ret = _handler.ClearTreasureTime((PokemonPlayer)__session.GetSession() , teamId );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.ClearTreasureTime", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Takes no arguments and returns a BeastTaskRet for the session's player.
        /// </summary>
        void GetBeastTaskInfo_773(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			
            Log.Debug("Request({0}): GetBeastTaskInfo ", __session.ID );
            
			__output.Write( 1 );
            try { 
				
                BeastTaskRet __ret = _handler.GetBeastTaskInfo((PokemonPlayer)__session.GetSession()  );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.GetBeastTaskInfo", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads one int and replies with a GetMailItemRet, the same reply type used by
        /// GetBeastQuestReward_775, GetMissionQuestReward_777 and GetElfTaskReward_780.
        /// </summary>
        void BuyBeastShop_774(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			int id;
				__reader.Read( out id);
            Log.Debug("Request({0}): BuyBeastShop id={1}", __session.ID, id );
            
			__output.Write( 1 );
            try { 
				
                // Any failure the handler signals with a ServiceException reaches the client with
                // its own code and message.
                GetMailItemRet __ret = _handler.BuyBeastShop((PokemonPlayer)__session.GetSession() , id );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.BuyBeastShop", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads one int id and replies with a GetMailItemRet, following the same path as
        /// BuyBeastShop_774 apart from the handler method called.
        /// </summary>
        void GetBeastQuestReward_775(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			int id;
				__reader.Read( out id);
            Log.Debug("Request({0}): GetBeastQuestReward id={1}", __session.ID, id );
            
			__output.Write( 1 );
            try { 
				
                GetMailItemRet __ret = _handler.GetBeastQuestReward((PokemonPlayer)__session.GetSession() , id );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.GetBeastQuestReward", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads the level as an int and replies with a BattleEndRet.
        /// </summary>
        void AutoPassLevel_776(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			int level;
				__reader.Read( out level);
            Log.Debug("Request({0}): AutoPassLevel level={1}", __session.ID, level );
            
			__output.Write( 1 );
            try { 
				
                // The level goes to the handler exactly as the client sent it, negative or zero
                // values included.
                BattleEndRet __ret = _handler.AutoPassLevel((PokemonPlayer)__session.GetSession() , level );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.AutoPassLevel", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads one int id and replies with a GetMailItemRet.
        /// </summary>
        void GetMissionQuestReward_777(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			int id;
				__reader.Read( out id);
            Log.Debug("Request({0}): GetMissionQuestReward id={1}", __session.ID, id );
            
			__output.Write( 1 );
            try { 
				
                GetMailItemRet __ret = _handler.GetMissionQuestReward((PokemonPlayer)__session.GetSession() , id );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.GetMissionQuestReward", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads one int index and replies with a GashaponRet.
        /// </summary>
        void SuperGashapon_778(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			int index;
				__reader.Read( out index);
            Log.Debug("Request({0}): SuperGashapon index={1}", __session.ID, index );
            
			__output.Write( 1 );
            try { 
				
                // No bounds check on index here; the handler alone decides whether the value is
                // acceptable.
                GashaponRet __ret = _handler.SuperGashapon((PokemonPlayer)__session.GetSession() , index );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.SuperGashapon", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Takes no arguments and replies with a list of ElfTaskRet.
        /// </summary>
        void GetElfTask_779(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			
            Log.Debug("Request({0}): GetElfTask ", __session.ID );
            
			__output.Write( 1 );
            try { 
				
                List<ElfTaskRet> __ret = _handler.GetElfTask((PokemonPlayer)__session.GetSession()  );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                // An empty list still goes through the list overload, so a successful reply always
                // carries the 0 marker followed by the list encoding.
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.GetElfTask", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads an int and then a list of ints, and replies with a GetMailItemRet.
        /// </summary>
        void GetElfTaskReward_780(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			int taskId;
				__reader.Read( out taskId);
			List<int> pmids;
				// The list is decoded by the reader's List<int> overload, which fixes how its
				// length is framed; the order taskId then pmids must match the client.
				__reader.Read( out pmids);
            // The collection goes through Log.FormatObjectLazy, unlike the scalar taskId, which is
            // logged directly.
            Log.Debug("Request({0}): GetElfTaskReward taskId={1}, pmids={2}", __session.ID, taskId, Log.FormatObjectLazy( pmids ) );
            
			__output.Write( 1 );
            try { 
				
                GetMailItemRet __ret = _handler.GetElfTaskReward((PokemonPlayer)__session.GetSession() , taskId, pmids );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.GetElfTaskReward", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Takes no arguments and returns a CrossServerElfContestRet, the same type
        /// EndBttleElfContest_793 returns.
        /// </summary>
        void ApplyCrossServerElfContest_790(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			
            Log.Debug("Request({0}): ApplyCrossServerElfContest ", __session.ID );
            
			__output.Write( 1 );
            try { 
				
                CrossServerElfContestRet __ret = _handler.ApplyCrossServerElfContest((PokemonPlayer)__session.GetSession()  );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.ApplyCrossServerElfContest", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads one PlayerKey and replies with a BattleStartRet.
        /// </summary>
        void StartCrossServerElfContestBattle_791(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			// pk starts as default(PlayerKey) and is filled in place through the ref parameter by
			// the Game namespace's serializer, not by the Pokemon.Protocol one used for replies.
			PlayerKey pk = default(PlayerKey);
				Game_ProtocolSerializeExtension.Read(__reader, ref pk);
            // The decoded key goes through Log.FormatObjectLazy, as composite values do throughout
            // this class.
            Log.Debug("Request({0}): StartCrossServerElfContestBattle pk={1}", __session.ID, Log.FormatObjectLazy( pk ) );
            
			__output.Write( 1 );
            try { 
				
                // The decoded key is passed to the handler without any check in this layer.
                BattleStartRet __ret = _handler.StartCrossServerElfContestBattle((PokemonPlayer)__session.GetSession() , pk );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.StartCrossServerElfContestBattle", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Takes no arguments and replies with a list of PlayerDetail, written with the writer's
        /// list overload.
        /// </summary>
        void MatchElfContestPlayers_792(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			
            Log.Debug("Request({0}): MatchElfContestPlayers ", __session.ID );
            
			__output.Write( 1 );
            try { 
				
                List<PlayerDetail> __ret = _handler.MatchElfContestPlayers((PokemonPlayer)__session.GetSession()  );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                __output.Write(__ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.MatchElfContestPlayers", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Reads a single bool, win, and replies with a CrossServerElfContestRet.
        /// </summary>
        void EndBttleElfContest_793(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			bool win;
				__reader.Read( out win);
            Log.Debug("Request({0}): EndBttleElfContest win={1}", __session.ID, win );
            
			__output.Write( 1 );
            try { 
				
                // The outcome flag comes straight from the client; this layer forwards it without
                // any check.
                CrossServerElfContestRet __ret = _handler.EndBttleElfContest((PokemonPlayer)__session.GetSession() , win );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
                Pokemon_ProtocolSerializeExtension.Write(__output, __ret);
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.EndBttleElfContest", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }

        /// <summary>
        /// Takes no arguments and replies with a bare int instead of a protocol object.
        /// </summary>
        void BuyBttleElfContestCount_794(ISession __session, BinaryStreamReader __reader)
         {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __output = new BinaryStreamWriter();
			
            Log.Debug("Request({0}): BuyBttleElfContestCount ", __session.ID );
            
			__output.Write( 1 );
            try { 
				
                int __ret = _handler.BuyBttleElfContestCount((PokemonPlayer)__session.GetSession()  );

				__output.Write( 0 );
				
				
                Log.Debug("Reply({0}) {1}", __session.ID, __ret );
                // The int uses the writer's primitive overload, as GetMosdkGift_769 does for its
                // bool, so a successful reply is 1, 0 and this value.
                __output.Write( __ret );
            }
            catch (ServiceException __e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch (Exception __e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
                WriteErrorReply(__output, -1, "generic service error.");
            }
            PerfStatistic.AddItem( "IGameService.BuyBttleElfContestCount", (int)__timer.End() );
            __session.Connection.Write( __output.Buffer, __output.Position ); 
        }
    }
}
