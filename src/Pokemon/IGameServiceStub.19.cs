using EasyGame;

namespace Pokemon
{
	/// <summary>
	/// IGameServiceStub implements internal imp of the RPC Stub.<br />
	/// </summary>
	public partial class IGameServiceStub : StubBase
	{
		private IGameServiceImpl _handler;
		private void InitDonate_795( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			Item donateItem;
			Pokemon_ProtocolSerializeExtension.Read( __reader, out donateItem );
			Log.Debug( "Request({0}): InitDonate donateItem={1}", __session.ID, Log.FormatObjectLazy( donateItem ) );
			(__writer).Write( (int)1 );
			try
			{
				var __result = _handler.InitDonate( (PokemonPlayer)__session.GetSession(), donateItem );
				(__writer).Write( (int)0 );
				Log.Debug( "Reply({0}) {1}", __session.ID, __result );
				(__writer).Write( (bool)__result );
			}
			catch ( ServiceException e )
			{
				Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
				WriteErrorReply( __writer, e.ErrCode, e.Message );
			}
			catch ( System.Exception e )
			{
				#if DEBUG
				Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				#else
				Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
				#endif
				WriteErrorReply( __writer, -1, "generic service error." );
			}
			PerfStatistic.AddItem( "IGameService.InitDonate", (int)(tc.End()) );
			__session.Connection.Write( __writer.Buffer, __writer.Position );
		}

		private async void DonateOther_796( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			int itemId;
			DonateType type;
			int num;
			bool replaceRecipe;
			(__reader).Read( out itemId );
			Pokemon_ProtocolSerializeExtension.Read( __reader, out type );
			(__reader).Read( out num );
			(__reader).Read( out replaceRecipe );

			{
				Log.Debug( "Request({0}): DonateOther itemId={1}, type={2}, num={3}, replaceRecipe={4} ", 
					__session.ID, itemId, Log.FormatObjectLazy( type ), num, replaceRecipe );
				(__writer).Write( (int)1 );
				
				try
				{
					var __result = await _handler.DonateOther( (PokemonPlayer)__session.GetSession(), itemId, type, num, replaceRecipe );
					(__writer).Write( (int)0 );
					Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __result ) );
					Pokemon_ProtocolSerializeExtension.Write( __writer, __result );
				}
				catch ( ServiceException e )
				{
					Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
					WriteErrorReply( __writer, e.ErrCode, e.Message );
				}
				catch ( System.Exception e )
				{
					#if DEBUG
					Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
					#else
					Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
					#endif
					WriteErrorReply( __writer, -1, "generic service error." );
					ExceptionLog?.Invoke( __session.GetSession(), "请求捐赠", new object[] { itemId, type, num, replaceRecipe }, e );
				}
				PerfStatistic.AddItem( "IGameService.DonateOther", (int)(tc.End()) );
				__session.Connection.Write( __writer.Buffer, __writer.Position );
			}
		}
		private void ReplenishSign_797( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			Log.Debug( "Request({0}): ReplenishSign ", __session.ID );
			(__writer).Write( (int)1 );
			try
			{
				var __result = _handler.ReplenishSign( (PokemonPlayer)__session.GetSession() );
				(__writer).Write( (int)0 );
				Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __result ) );
				Pokemon_ProtocolSerializeExtension.Write( __writer, __result );
			}
			catch ( ServiceException e )
			{
				Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
				WriteErrorReply( __writer, e.ErrCode, e.Message );
			}
			catch ( System.Exception e )
			{
				#if DEBUG
				Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				#else
				Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
				#endif
				WriteErrorReply( __writer, -1, "generic service error." );
			}
			PerfStatistic.AddItem( "IGameService.ReplenishSign", (int)(tc.End()) );
			__session.Connection.Write( __writer.Buffer, __writer.Position );
		}

		private async void EndEngageWith_927( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			bool win;
			Game.PlayerKey rival = default( Game.PlayerKey );
			(__reader).Read( out win );
			Game.Game_ProtocolSerializeExtension.Read( __reader, ref rival );
			Log.Debug( "Request({0}): EndEngageWith win={1}, rival={2}", __session.ID, win, Log.FormatObjectLazy( rival ) );
			(__writer).Write( (int)1 );
			try
			{
				var __result = await _handler.EndEngageWith( (PokemonPlayer)__session.GetSession(), win, rival );
				SuccessLog?.Invoke( __session.GetSession(), "结束与对手切磋", new { win, rival }, __result );
				(__writer).Write( (int)0 );
				Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __result ) );
				Pokemon_ProtocolSerializeExtension.Write( __writer, __result );
			}
			catch ( ServiceException e )
			{
				Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
				WriteErrorReply( __writer, e.ErrCode, e.Message );
			}
			catch ( System.Exception e )
			{
				#if DEBUG
				Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				#else
				Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
				#endif
				WriteErrorReply( __writer, -1, "generic service error." );
				ExceptionLog?.Invoke( __session.GetSession(), "结束与对手切磋", new object[] { win, rival }, e );
			}
			PerfStatistic.AddItem( "IGameService.EndEngageWith", (int)(tc.End()) );
			__session.Connection.Write( __writer.Buffer, __writer.Position );
		}
		private async void ApplyAddFriend_938( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			Game.PlayerKey fkey = default( Game.PlayerKey );
			Game.Game_ProtocolSerializeExtension.Read( __reader, ref fkey );
			Log.Debug( "Request({0}): ApplyAddFriend fkey={1}", __session.ID, Log.FormatObjectLazy( fkey ) );
			(__writer).Write( (int)1 );
			try
			{
				var __result = await _handler.ApplyAddFriend( (PokemonPlayer)__session.GetSession(), fkey );
				(__writer).Write( (int)0 );
				Log.Debug( "Reply({0}) {1}", __session.ID, __result );
				(__writer).Write( (bool)__result );
			}
			catch ( ServiceException e )
			{
				Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
				WriteErrorReply( __writer, e.ErrCode, e.Message );
			}
			catch ( System.Exception e )
			{
				#if DEBUG
				Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				#else
				Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
				#endif
				WriteErrorReply( __writer, -1, "generic service error." );
			}
			PerfStatistic.AddItem( "IGameService.ApplyAddFriend", (int)(tc.End()) );
			__session.Connection.Write( __writer.Buffer, __writer.Position );
		}
		private async void ApointAddFriend_939( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			Game.PlayerKey fkey = default( Game.PlayerKey );
			Game.Game_ProtocolSerializeExtension.Read( __reader, ref fkey );
			Log.Debug( "Request({0}): ApointAddFriend fkey={1}", __session.ID, Log.FormatObjectLazy( fkey ) );
			(__writer).Write( (int)1 );
			try
			{
				var __result = await _handler.ApointAddFriend( (PokemonPlayer)__session.GetSession(), fkey );
				(__writer).Write( (int)0 );
				Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __result ) );
				Pokemon_ProtocolSerializeExtension.Write( __writer, __result );
			}
			catch ( ServiceException e )
			{
				Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
				WriteErrorReply( __writer, e.ErrCode, e.Message );
			}
			catch ( System.Exception e )
			{
				#if DEBUG
				Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				#else
				Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
				#endif
				WriteErrorReply( __writer, -1, "generic service error." );
			}
			PerfStatistic.AddItem( "IGameService.ApointAddFriend", (int)(tc.End()) );
			__session.Connection.Write( __writer.Buffer, __writer.Position );
		}
		private async void QueryPlayerDetail_945( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			Game.PlayerKey key = default( Game.PlayerKey );
			Game.Game_ProtocolSerializeExtension.Read( __reader, ref key );
			Log.Debug( "Request({0}): QueryPlayerDetail key={1}", __session.ID, Log.FormatObjectLazy( key ) );
			(__writer).Write( (int)1 );
			try
			{
				var __result = await _handler.QueryPlayerDetail( (PokemonPlayer)__session.GetSession(), key );
				(__writer).Write( (int)0 );
				Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __result ) );
				Pokemon_ProtocolSerializeExtension.Write( __writer, __result );
			}
			catch ( ServiceException e )
			{
				Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
				WriteErrorReply( __writer, e.ErrCode, e.Message );
			}
			catch ( System.Exception e )
			{
				#if DEBUG
				Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				#else
				Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
				#endif
				WriteErrorReply( __writer, -1, "generic service error." );
			}
			PerfStatistic.AddItem( "IGameService.QueryPlayerDetail", (int)(tc.End()) );
			__session.Connection.Write( __writer.Buffer, __writer.Position );
		}
		private async void ApproveJoinGuild_950( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			Game.PlayerKey key = default( Game.PlayerKey );
			Game.Game_ProtocolSerializeExtension.Read( __reader, ref key );
			bool approve;
			(__reader).Read( out approve );
			Log.Debug( "Request({0}): ApproveJoinGuild key={1}, approve={2}", __session.ID, Log.FormatObjectLazy( key ), approve );
			(__writer).Write( (int)1 );
			try
			{
				var __result = await _handler.ApproveJoinGuild( (PokemonPlayer)__session.GetSession(), key, approve );
				(__writer).Write( (int)0 );
				Log.Debug( "Reply({0}) {1}", __session.ID, __result );
				(__writer).Write( (bool)__result );
			}
			catch ( ServiceException e )
			{
				Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
				WriteErrorReply( __writer, e.ErrCode, e.Message );
			}
			catch ( System.Exception e )
			{
				#if DEBUG
				Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				#else
				Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
				#endif
				WriteErrorReply( __writer, -1, "generic service error." );
			}
			PerfStatistic.AddItem( "IGameService.ApproveJoinGuild", (int)(tc.End()) );
			__session.Connection.Write( __writer.Buffer, __writer.Position );
		}
		private async void GetGuildBossRank_768( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			Game.PlayerKey pk = default( Game.PlayerKey );
			Game.Game_ProtocolSerializeExtension.Read( __reader, ref pk );
			int bossId;
			(__reader).Read( out bossId );
			Log.Debug( "Request({0}): GetGuildBossRank pk={1}, bossId={2}", __session.ID, Log.FormatObjectLazy( pk ), bossId );
			(__writer).Write( (int)1 );
			try
			{
				var __result = await _handler.GetGuildBossRank( (PokemonPlayer)__session.GetSession(), pk, bossId );
				(__writer).Write( (int)0 );
				Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __result ) );
				Pokemon_ProtocolSerializeExtension.Write( __writer, __result );
			}
			catch ( ServiceException e )
			{
				Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
				WriteErrorReply( __writer, e.ErrCode, e.Message );
			}
			catch ( System.Exception e )
			{
				#if DEBUG
				Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				#else
				Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
				#endif
				WriteErrorReply( __writer, -1, "generic service error." );
			}
			PerfStatistic.AddItem( "IGameService.GetGuildBossRank", (int)(tc.End()) );
			__session.Connection.Write( __writer.Buffer, __writer.Position );
		}
		private async void SignEnemy_775( ISession __session, BinaryStreamReader __reader )
		{
			TimeCounter tc = TimeCounter.BeginNew();
			BinaryStreamWriter __writer = new BinaryStreamWriter();
			Game.PlayerKey pk = default( Game.PlayerKey );
			Game.Game_ProtocolSerializeExtension.Read( __reader, ref pk );
			Log.Debug( "Request({0}): SignEnemy pk={1}", __session.ID, Log.FormatObjectLazy( pk ) );
			(__writer).Write( (int)1 );
			try
			{
				var __result = await _handler.SignEnemy( (PokemonPlayer)__session.GetSession(), pk );
				(__writer).Write( (int)0 );
				Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __result ) );
				Pokemon_ProtocolSerializeExtension.Write( __writer, __result );
			}
			catch ( ServiceException e )
			{
				Log.Debug( "	Request({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message );
				WriteErrorReply( __writer, e.ErrCode, e.Message );
			}
			catch ( System.Exception e )
			{
				#if DEBUG
				Log.Error( "	Request({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				#else
				Log.Error( "	Request({0}) internal error: {1}", __session.ID, e.Message );
				#endif
				WriteErrorReply( __writer, -1, "generic service error." );
			}
			PerfStatistic.AddItem( "IGameService.SignEnemy", (int)(tc.End()) );
			__session.Connection.Write( __writer.Buffer, __writer.Position );
		}
	}
}
