using EasyGame;

namespace Pokemon
{
	/// <summary>
	/// IGameServiceStub implements internal imp of the RPC Stub.<br />
	/// </summary>
	public partial class IGameServiceStub : StubBase
	{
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

		private async void ApplyAddFriend_101( ISession __session, BinaryStreamReader __reader )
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
		private async void ApointAddFriend_103( ISession __session, BinaryStreamReader __reader )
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
		private async void QueryPlayerDetail_110( ISession __session, BinaryStreamReader __reader )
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
		private async void ApproveJoinGuild_133( ISession __session, BinaryStreamReader __reader )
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
		private async void GetGuildBossRank_150( ISession __session, BinaryStreamReader __reader )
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
		private async void SignEnemy_210( ISession __session, BinaryStreamReader __reader )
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
