/*
 * Turns incoming requests for RebornPokemons through BuyThrnoeCount into calls on the
 * IGameServiceImpl handler, writing one reply per request. Each dispatcher starts a timer, reads
 * its arguments from the BinaryStreamReader in the handler's parameter order, logs them, and
 * writes an int 1 to a fresh BinaryStreamWriter. It then calls _handler with the session's
 * PokemonPlayer. On success it writes int 0 and the result; on ServiceException it writes that
 * error code and message; on any other exception it writes -1 and a generic text. Finally it
 * records the elapsed time under IGameService.<name> and sends the buffer up to its position over
 * the session's connection.
 */
using System;
using System.Collections.Generic;
using EasyGame;
using Pokemon;

namespace Pokemon
{
	public partial class IGameServiceStub : StubBase
	{

		/// <summary>
		/// The reader has no field names, so the client must send pmID and then type. Swapping the
		/// Read calls would swap the two values.
		/// </summary>
		private void RebornPokemons_703( ISession __session, BinaryStreamReader __reader )
		{
			// Started before parsing, so the recorded time covers argument reading, the handler
			// call and reply writing, but not the final connection write.
			var __timer = TimeCounter.BeginNew();

			// Each call builds its own writer, so one request's reply bytes are kept apart from
			// every other request's.
			var __output = new BinaryStreamWriter();
			int pmID;
			// These reads sit outside the try. An exception raised while reading is not turned
			// into an error reply by this method, and no reply is written.
			__reader.Read(out pmID);
			int type;
			__reader.Read(out type);
			Log.Debug("Request({0}): RebornPokemons pmID={1}, type={2}", __session.ID, pmID, type );

			// The leading 1 is written before the outcome is known. The int after it is 0 on
			// success, or whatever WriteErrorReply appends on failure.
			__output.Write((int)1);

			try
			{
				// The session object is cast to PokemonPlayer. If it is another type, the cast
				// throws InvalidCastException, which the generic catch turns into the -1 reply.
				var __ret = _handler.RebornPokemons( (PokemonPlayer)__session.GetSession(), pmID, type );
			    // SuccessLog is optional, and ?. skips it when unset. It receives the player, a
			    // label, the arguments as an anonymous object and the result. It runs inside the
			    // try before the 0 is written, so an exception from it is handled like a handler
			    // failure.
			    SuccessLog?.Invoke( __session.GetSession(), "重生宝可梦", new { pmID, type }, __ret);
				// The 0 marks success, and the serialized result follows it immediately.
				__output.Write((int)0);
				// Structured results go through Log.FormatObjectLazy, while bool and int results
				// in this file are passed to Log.Debug as they are.
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				// ServiceException is the expected failure path. It is logged only at debug level,
				// and its ErrCode, cast to int, and its message are forwarded to the client.
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				// Unexpected exceptions are logged at error level with the stack trace, but the
				// client sees only -1 and a fixed message.
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			    // ExceptionLog gets the arguments as an object array, not the anonymous object
			    // SuccessLog gets. This is the only dispatcher in the file that calls either
			    // callback.
			    ExceptionLog?.Invoke( __session.GetSession(), "重生宝可梦", new object[] { pmID, type }, e);
			}

			// The elapsed time from TimeCounter.End is narrowed to int and recorded under the
			// IGameService-prefixed method name on success and on failure alike.
			PerfStatistic.AddItem("IGameService.RebornPokemons", (int)__timer.End());
			// Sends only the bytes written so far: Position marks the end of the reply within
			// Buffer.
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Has the same shape as RebornPokemons_703 but without the success and exception
		/// callbacks. id is read before index.
		/// </summary>
		private void LearnTalent_704( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int id;
			__reader.Read(out id);
			int index;
			__reader.Read(out index);
			Log.Debug("Request({0}): LearnTalent id={1}, index={2}", __session.ID, id, index );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.LearnTalent( (PokemonPlayer)__session.GetSession(), id, index );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.LearnTalent", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// A one-argument request: only id is read before the shared reply sequence.
		/// </summary>
		private void ResetTalent_705( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int id;
			__reader.Read(out id);
			Log.Debug("Request({0}): ResetTalent id={1}", __session.ID, id );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.ResetTalent( (PokemonPlayer)__session.GetSession(), id );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.ResetTalent", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Reads target before count, matching the order of ChangeUniversalBell's parameters.
		/// </summary>
		private void ChangeUniversalBell_710( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int target;
			__reader.Read(out target);
			int count;
			__reader.Read(out count);
			Log.Debug("Request({0}): ChangeUniversalBell target={1}, count={2}", __session.ID, target, count );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.ChangeUniversalBell( (PokemonPlayer)__session.GetSession(), target, count );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.ChangeUniversalBell", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}
		/// <summary>
		/// The handler's bool result is logged and written directly, without FormatObjectLazy.
		/// </summary>
		private void LockNewEquip_720( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int id;
			__reader.Read(out id);
			Log.Debug("Request({0}): LockNewEquip id={1}", __session.ID, id );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.LockNewEquip( (PokemonPlayer)__session.GetSession(), id );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, __ret );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.LockNewEquip", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Reads pet and then id. The int that EquipNewEquip returns is written as the whole reply
		/// body after the 0.
		/// </summary>
		private void EquipNewEquip_721( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int pet;
			__reader.Read(out pet);
			int id;
			__reader.Read(out id);
			Log.Debug("Request({0}): EquipNewEquip pet={1}, id={2}", __session.ID, pet, id );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.EquipNewEquip( (PokemonPlayer)__session.GetSession(), pet, id );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, __ret );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.EquipNewEquip", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Differs from EquipNewEquip_721 only in the second field, which is a slot instead of an
		/// equipment id.
		/// </summary>
		private void UnequipNewEquip_722( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int pet;
			__reader.Read(out pet);
			int slot;
			__reader.Read(out slot);
			Log.Debug("Request({0}): UnequipNewEquip pet={1}, slot={2}", __session.ID, pet, slot );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.UnequipNewEquip( (PokemonPlayer)__session.GetSession(), pet, slot );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, __ret );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}
			PerfStatistic.AddItem("IGameService.UnequipNewEquip", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// The third field is a List&lt;int&gt; decoded by the reader's list overload. Like other
		/// composite values, it is logged through FormatObjectLazy.
		/// </summary>
		private void UpgradeNewEquip_723( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int pet;
			__reader.Read(out pet);
			int id;
			__reader.Read(out id);
			System.Collections.Generic.List<int> use;
			__reader.Read(out use);
			Log.Debug("Request({0}): UpgradeNewEquip pet={1}, id={2}, use={3}", __session.ID, pet, id, Log.FormatObjectLazy( use ) );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.UpgradeNewEquip( (PokemonPlayer)__session.GetSession(), pet, id, use );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.UpgradeNewEquip", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Takes no arguments beyond the session. Nothing is read from __reader, and the request
		/// log carries only the session id.
		/// </summary>
		private void GetTreasureInfo_730( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			Log.Debug("Request({0}): GetTreasureInfo ", __session.ID );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.GetTreasureInfo( (PokemonPlayer)__session.GetSession() );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.GetTreasureInfo", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		private void GetTreasureRevenge_731( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			Game.PlayerKey pid;
			// PlayerKey is decoded by the static Game_ProtocolSerializeExtension.Read helper,
			// which takes the reader as its first argument, instead of by a reader method.
			Game.Game_ProtocolSerializeExtension.Read( __reader, out pid );
			Log.Debug("Request({0}): GetTreasureRevenge pid={1}", __session.ID, Log.FormatObjectLazy( pid ) );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.GetTreasureRevenge( (PokemonPlayer)__session.GetSession(), pid );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.GetTreasureRevenge", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}
		/// <summary>
		/// Three ints are read in id, on, off order, matching SetTreasureTeam's parameters.
		/// </summary>
		private void SetTreasureTeam_732( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int id;
			__reader.Read(out id);
			int on;
			__reader.Read(out on);
			int off;
			__reader.Read(out off);
			Log.Debug("Request({0}): SetTreasureTeam id={1}, on={2}, off={3}", __session.ID, id, on, off );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.SetTreasureTeam( (PokemonPlayer)__session.GetSession(), id, on, off );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, __ret );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.SetTreasureTeam", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Two bools are read, win first and then revenge. A client that sent them the other way
		/// round would have them swapped.
		/// </summary>
		private void AttackTreasureEnd_735( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			bool win;
			__reader.Read(out win);
			bool revenge;
			__reader.Read(out revenge);
			Log.Debug("Request({0}): AttackTreasureEnd win={1}, revenge={2}", __session.ID, win, revenge );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.AttackTreasureEnd( (PokemonPlayer)__session.GetSession(), win, revenge );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.AttackTreasureEnd", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Reads a single int, repotId, and replies with the Item that the handler returns.
		/// </summary>
		private void GetTreasureReward_737( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int repotId;
			__reader.Read(out repotId);
			Log.Debug("Request({0}): GetTreasureReward repotId={1}", __session.ID, repotId );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.GetTreasureReward( (PokemonPlayer)__session.GetSession(), repotId );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.GetTreasureReward", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Like GetTreasureInfo_730, this reads nothing from the request and replies with a list.
		/// </summary>
		private void OpenHunt_738( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			Log.Debug("Request({0}): OpenHunt ", __session.ID );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.OpenHunt( (PokemonPlayer)__session.GetSession() );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}
			PerfStatistic.AddItem("IGameService.OpenHunt", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		private void GetDailyVipGift_739( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int id;
			__reader.Read(out id);
			Log.Debug("Request({0}): GetDailyVipGift id={1}", __session.ID, id );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.GetDailyVipGift( (PokemonPlayer)__session.GetSession(), id );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.GetDailyVipGift", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Reads one id and replies with the PvpInfo that SetPetPvpPm returns.
		/// </summary>
		private void SetPetPvpPm_740( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			int id;
			__reader.Read(out id);
			Log.Debug("Request({0}): SetPetPvpPm id={1}", __session.ID, id );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.SetPetPvpPm( (PokemonPlayer)__session.GetSession(), id );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.SetPetPvpPm", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// async void, so its caller cannot await it. The method returns at the first incomplete
		/// await, and the reply is written later, when the handler's task completes.
		/// </summary>
		private async void GetThroneInfo_741( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			Log.Debug("Request({0}): GetThroneInfo ", __session.ID );

			__output.Write((int)1);

			try
			{
				// Because the await is inside the try, a faulted task's exception reaches the same
				// ServiceException and Exception handlers as a synchronous throw.
				var __ret = await _handler.GetThroneInfo( (PokemonPlayer)__session.GetSession() );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			// This runs after the await, so the recorded time includes the time spent waiting on
			// the task.
			PerfStatistic.AddItem("IGameService.GetThroneInfo", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Reads win, id and rank in that order before awaiting the handler.
		/// </summary>
		private async void EndThroneBattle_742( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			bool win;
			__reader.Read(out win);
			int id;
			__reader.Read(out id);
			int rank;
			__reader.Read(out rank);
			Log.Debug("Request({0}): EndThroneBattle win={1}, id={2}, rank={3}", __session.ID, win, id, rank );

			__output.Write((int)1);

			try
			{
				var __ret = await _handler.EndThroneBattle( (PokemonPlayer)__session.GetSession(), win, id, rank );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.EndThroneBattle", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

		/// <summary>
		/// Synchronous, unlike the two throne dispatchers above. The bool result is logged and
		/// written directly.
		/// </summary>
		private void BuyThrnoeCount_743( ISession __session, BinaryStreamReader __reader )
		{
			var __timer = TimeCounter.BeginNew();

			var __output = new BinaryStreamWriter();
			Log.Debug("Request({0}): BuyThrnoeCount ", __session.ID );

			__output.Write((int)1);

			try
			{
				var __ret = _handler.BuyThrnoeCount( (PokemonPlayer)__session.GetSession() );
				__output.Write((int)0);
				Log.Debug("Reply({0}) {1}", __session.ID, __ret );
				__output.Write( __ret );
			}
			catch ( ServiceException e)
			{
				Log.Debug(  "\tRequest({0}) error:{1} message:{2}", __session.ID, (int)e.ErrCode, e.Message );
				WriteErrorReply( __output, (int)e.ErrCode, e.Message );
			}
			catch (Exception e)
			{
				Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace );
				WriteErrorReply( __output, -1, "generic service error." );
			}

			PerfStatistic.AddItem("IGameService.BuyThrnoeCount", (int)__timer.End());
			__session.Connection.Write(  __output.Buffer, __output.Position );
		}

	}
}
