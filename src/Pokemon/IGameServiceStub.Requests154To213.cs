/*
 * Turns each incoming request into one reply on the same connection. A method reads its arguments
 * from the BinaryStreamReader in a fixed order, casts the session's object to PokemonPlayer, and
 * passes both to the shared _handler. It then serializes the outcome into a fresh
 * BinaryStreamWriter. The integer 1 is written before the handler runs; on success a status 0 and
 * the result follow, and on any exception the same writer goes to WriteErrorReply. Some methods
 * also report to the SuccessLog and ExceptionLog callbacks, and on the normal path each records
 * its elapsed time in PerfStatistic before sending the written bytes.
 */
namespace Pokemon
{
using System;
using System.Collections.Generic;
using EasyGame;
using Pokemon;
using Pokemon.Protocol;

public partial class IGameServiceStub : StubBase
{





















    #region - Services -

    /// <summary>
    /// Reads one Int32 id, runs TakeBackPokemon for the player and replies with the PmInfoData
    /// serialized by Pokemon_ProtocolSerializeExtension. Success and failure are both reported
    /// under the same label string, so SuccessLog and ExceptionLog entries for this request can be
    /// matched.
    /// </summary>
    private void TakeBackPokemon_154( ISession __session, BinaryStreamReader __reader )
    {
        // The timer starts before argument decoding, so the figure stored in PerfStatistic covers
        // reading, the handler call, logging and serialization, but not the final connection
        // write.
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 id;
        // Argument reads sit outside the try block. If the stream is short or malformed, the
        // exception leaves this method before this method writes anything to the connection or
        // records any timing.
        __reader.Read( out id );

        Log.Debug( "Request({0}): TakeBackPokemon id={1}", __session.ID, id );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        // The leading 1 was written just before this try, so it precedes both the success payload
        // and whatever WriteErrorReply adds, since that call receives the same writer.
        try
        {
            // The cast is inside the try, so if GetSession returns an object that is not a
            // PokemonPlayer, the InvalidCastException falls to the generic catch and the client
            // receives code -1.
            PmInfoData __ret = _handler.TakeBackPokemon( (PokemonPlayer)__session.GetSession(), id );

            // SuccessLog runs before status 0 is written. If the callback throws, the generic
            // catch handles it and the reply carries -1 even though TakeBackPokemon has already
            // returned. The null-conditional call skips logging when no callback is attached.
            SuccessLog?.Invoke( __session.GetSession(), "公会收回宝可梦", new { id = id }, __ret );

            // Status 0 tells the client that a PmInfoData follows; on the error paths no 0 is
            // written here.
            __output.Write( 0 );
            // Composite results are logged through FormatObjectLazy, while plain values such as
            // bool or int are passed to Log.Debug directly.
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            // A ServiceException is treated as an expected failure. It is logged at debug level
            // only, its own ErrCode and Message are sent back, and it is not passed to
            // ExceptionLog.
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            // Any other exception is logged with its stack trace, but the reply carries only code
            // -1 and a fixed message, so the exception text does not reach the client.
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );

            // ExceptionLog receives the arguments as a positional object array, whereas SuccessLog
            // got an anonymous object with named properties. The session object is fetched again
            // because the cast result was never stored.
            ExceptionLog?.Invoke( __session.GetSession(), "公会收回宝可梦", new object[] { id }, __e );

        }
        // Reached after both success and error replies are built, keyed by interface and method
        // name.
        PerfStatistic.AddItem( "IGameService.TakeBackPokemon", (int)__timer.End() );
        // Position is the number of bytes written so far, so only that prefix of Buffer is sent.
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Takes no arguments, so nothing is read from __reader. A bool result follows status 0, and
    /// both log callbacks receive empty argument sets, new { } for success and new object[0] for
    /// failure.
    /// </summary>
    private void BuyGuildBossCount_155( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();


        Log.Debug( "Request({0}): BuyGuildBossCount ", __session.ID );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            System.Boolean __ret = _handler.BuyGuildBossCount( (PokemonPlayer)__session.GetSession() );

            SuccessLog?.Invoke( __session.GetSession(), "购买公会BOSS挑战次数", new { }, __ret );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, __ret );
            // The bool goes through the writer's own overload, unlike composite results, which use
            // Pokemon_ProtocolSerializeExtension.
            __output.Write( __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );

            ExceptionLog?.Invoke( __session.GetSession(), "购买公会BOSS挑战次数", new object[0], __e );

        }
        PerfStatistic.AddItem( "IGameService.BuyGuildBossCount", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Reads type and then count, and this order must match the order in which the client wrote
    /// them. Both are Int32, so swapped reads would silently exchange the values instead of
    /// failing. Replies with a DonateScienceRet.
    /// </summary>
    private void DonatePersonalScience_156( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 type;
        __reader.Read( out type );

        System.Int32 count;
        __reader.Read( out count );

        Log.Debug( "Request({0}): DonatePersonalScience type={1}, count={2}", __session.ID, type, count );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            DonateScienceRet __ret = _handler.DonatePersonalScience( (PokemonPlayer)__session.GetSession(), type, count );

            // new { type, count } takes its property names from the locals, so the log entry shows
            // type and count by name, while the exception path passes the same values
            // positionally.
            SuccessLog?.Invoke( __session.GetSession(), "个人科技", new { type, count }, __ret );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );

            ExceptionLog?.Invoke( __session.GetSession(), "个人科技", new object[] { type, count }, __e );

        }
        PerfStatistic.AddItem( "IGameService.DonatePersonalScience", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Uses the same wire layout as DonatePersonalScience (type then count in, DonateScienceRet
    /// out); only the handler method, log label and PerfStatistic key differ.
    /// </summary>
    private void DonateGuildScience_157( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 type;
        __reader.Read( out type );

        System.Int32 count;
        __reader.Read( out count );

        Log.Debug( "Request({0}): DonateGuildScience type={1}, count={2}", __session.ID, type, count );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            DonateScienceRet __ret = _handler.DonateGuildScience( (PokemonPlayer)__session.GetSession(), type, count );

            SuccessLog?.Invoke( __session.GetSession(), "公会科技", new { type, count }, __ret );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );

            ExceptionLog?.Invoke( __session.GetSession(), "公会科技", new object[] { type, count }, __e );

        }
        PerfStatistic.AddItem( "IGameService.DonateGuildScience", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Reads a string name and replies with the string the handler returns. Unlike the methods
    /// above, it makes no SuccessLog or ExceptionLog calls, so only the debug and error logs record
    /// it.
    /// </summary>
    private void CheckGuildName_158( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.String name;
        __reader.Read( out name );

        Log.Debug( "Request({0}): CheckGuildName name={1}", __session.ID, name );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            System.String __ret = _handler.CheckGuildName( (PokemonPlayer)__session.GetSession(), name );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, __ret );
            __output.Write( __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.CheckGuildName", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// The handler returns nothing, so a successful reply is the leading 1 followed only by status
    /// 0, with no payload after it.
    /// </summary>
    private void ChangeGuildIcon_159( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 icon;
        __reader.Read( out icon );

        Log.Debug( "Request({0}): ChangeGuildIcon icon={1}", __session.ID, icon );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            // An icon value rejected by the handler can only be reported through an exception,
            // because there is no return value to carry a result.
            _handler.ChangeGuildIcon( (PokemonPlayer)__session.GetSession(), icon );

            __output.Write( 0 );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.ChangeGuildIcon", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Declared async void, so it returns to its caller at the first incomplete await. The argument
    /// read and the request log run synchronously, and everything after the await, including the
    /// reply write, runs when the handler's task completes.
    /// </summary>
    private async void GetCDKey_200( ISession __session, BinaryStreamReader __reader )
    {
        // Because the timer spans the await, the PerfStatistic figure includes time spent waiting
        // for the handler's task.
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.String code;
        __reader.Read( out code );

        Log.Debug( "Request({0}): GetCDKey code={1}", __session.ID, code );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            // A faulted task rethrows here at the await and lands in the same two catch blocks
            // used by the synchronous methods. No log callbacks are invoked for this request.
            Pokemon.GetMailItemRet __ret = await _handler.GetCDKey( (PokemonPlayer)__session.GetSession(), code );
            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.GetCDKey", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Reads one Boolean flag named mail and passes it unchanged to the handler. The reply is a
    /// GetMailItemRet, and no log callbacks are made.
    /// </summary>
    private void GetFocusGift_201( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Boolean mail;
        __reader.Read( out mail );

        Log.Debug( "Request({0}): GetFocusGift mail={1}", __session.ID, mail );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            GetMailItemRet __ret = _handler.GetFocusGift( (PokemonPlayer)__session.GetSession(), mail );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.GetFocusGift", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// No arguments and a bool reply, with no log callbacks; the bool is written directly after
    /// status 0.
    /// </summary>
    private void Share_202( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();


        Log.Debug( "Request({0}): Share ", __session.ID );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            System.Boolean __ret = _handler.Share( (PokemonPlayer)__session.GetSession() );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, __ret );
            __output.Write( __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.Share", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Reads an Int32 id and replies with a GetMailItemRet. Unlike GetSumRechargeGift, which
    /// follows it, it does not report to the log callbacks.
    /// </summary>
    private void GetShareGift_203( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 id;
        __reader.Read( out id );

        Log.Debug( "Request({0}): GetShareGift id={1}", __session.ID, id );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            GetMailItemRet __ret = _handler.GetShareGift( (PokemonPlayer)__session.GetSession(), id );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.GetShareGift", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Has the same shape as GetShareGift (one Int32 in, GetMailItemRet out), but reports to
    /// SuccessLog and ExceptionLog under one shared label.
    /// </summary>
    private void GetSumRechargeGift_204( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 index;
        __reader.Read( out index );

        Log.Debug( "Request({0}): GetSumRechargeGift index={1}", __session.ID, index );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            // The index is forwarded unchecked; any range checking happens inside the handler,
            // which signals failure by throwing.
            GetMailItemRet __ret = _handler.GetSumRechargeGift( (PokemonPlayer)__session.GetSession(), index );

            SuccessLog?.Invoke( __session.GetSession(), "领取累计充值奖励", new { index = index }, __ret );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );

            ExceptionLog?.Invoke( __session.GetSession(), "领取累计充值奖励", new object[] { index }, __e );

        }
        PerfStatistic.AddItem( "IGameService.GetSumRechargeGift", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Reads an Int32 id and replies with a GetMailItemRet, with both log callbacks wired under one
    /// label.
    /// </summary>
    private void GetDiamondSpendGif_205( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 id;
        __reader.Read( out id );

        Log.Debug( "Request({0}): GetDiamondSpendGif id={1}", __session.ID, id );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            GetMailItemRet __ret = _handler.GetDiamondSpendGif( (PokemonPlayer)__session.GetSession(), id );

            // Logged before status 0 is written, so a throwing callback turns this into an error
            // reply after the handler call has already returned.
            SuccessLog?.Invoke( __session.GetSession(), "领取钻石消费奖励", new { id = id }, __ret );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );

            ExceptionLog?.Invoke( __session.GetSession(), "领取钻石消费奖励", new object[] { id }, __e );

        }
        PerfStatistic.AddItem( "IGameService.GetDiamondSpendGif", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Same id-in, GetMailItemRet-out layout and logging pattern as GetDiamondSpendGif, differing
    /// only in the handler method, label and PerfStatistic key.
    /// </summary>
    private void GetFlashElfGif_206( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 id;
        __reader.Read( out id );

        Log.Debug( "Request({0}): GetFlashElfGif id={1}", __session.ID, id );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            GetMailItemRet __ret = _handler.GetFlashElfGif( (PokemonPlayer)__session.GetSession(), id );

            SuccessLog?.Invoke( __session.GetSession(), "领取闪光精灵奖励", new { id = id }, __ret );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );

            ExceptionLog?.Invoke( __session.GetSession(), "领取闪光精灵奖励", new object[] { id }, __e );

        }
        PerfStatistic.AddItem( "IGameService.GetFlashElfGif", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Reads an Int32 id, calls BuyPremiumPacks and replies with a GetMailItemRet, reporting to
    /// both log callbacks.
    /// </summary>
    private void BuyPremiumPacks_207( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 id;
        __reader.Read( out id );

        Log.Debug( "Request({0}): BuyPremiumPacks id={1}", __session.ID, id );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            GetMailItemRet __ret = _handler.BuyPremiumPacks( (PokemonPlayer)__session.GetSession(), id );

            // The handler has already returned by the time this runs, so an exception from
            // SuccessLog produces a -1 reply for a call whose handler finished without throwing.
            SuccessLog?.Invoke( __session.GetSession(), "购买超值优惠礼包", new { id = id }, __ret );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );

            ExceptionLog?.Invoke( __session.GetSession(), "购买超值优惠礼包", new object[] { id }, __e );

        }
        PerfStatistic.AddItem( "IGameService.BuyPremiumPacks", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Reads an Int32 index and replies with a GetSumRechargeRet rather than a GetMailItemRet; the
    /// client must decode it with the matching type.
    /// </summary>
    private void GetRechargeElfin_208( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 index;
        __reader.Read( out index );

        Log.Debug( "Request({0}): GetRechargeElfin index={1}", __session.ID, index );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            GetSumRechargeRet __ret = _handler.GetRechargeElfin( (PokemonPlayer)__session.GetSession(), index );

            // The anonymous object names its property index, matching the positional
            // single-element array passed to ExceptionLog below.
            SuccessLog?.Invoke( __session.GetSession(), "领取累冲精灵奖励", new { index = index }, __ret );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );

            ExceptionLog?.Invoke( __session.GetSession(), "领取累冲精灵奖励", new object[] { index }, __e );

        }
        PerfStatistic.AddItem( "IGameService.GetRechargeElfin", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Same layout as GetRechargeElfin (index in, GetSumRechargeRet out), but with no SuccessLog or
    /// ExceptionLog calls.
    /// </summary>
    private void GetChristmasEve_209( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        System.Int32 index;
        __reader.Read( out index );

        Log.Debug( "Request({0}): GetChristmasEve index={1}", __session.ID, index );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            GetSumRechargeRet __ret = _handler.GetChristmasEve( (PokemonPlayer)__session.GetSession(), index );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            Pokemon_ProtocolSerializeExtension.Write( __output, __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.GetChristmasEve", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Reads a Game.PlayerKey and replies with a bool. The key is decoded by the Game serializer
    /// rather than by a primitive Read overload.
    /// </summary>
    private void DeleteEnemy_211( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        // The local is initialised with default so it is definitely assigned before being passed
        // by ref, and Read fills it from the stream.
        Game.PlayerKey pk = default(Game.PlayerKey);
        Game.Game_ProtocolSerializeExtension.Read( __reader, ref pk );

        // The key is a composite value, so it goes through FormatObjectLazy, like the reply
        // objects do.
        Log.Debug( "Request({0}): DeleteEnemy pk={1}", __session.ID, Log.FormatObjectLazy( pk ) );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            System.Boolean __ret = _handler.DeleteEnemy( (PokemonPlayer)__session.GetSession(), pk );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, __ret );
            __output.Write( __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.DeleteEnemy", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Takes the same PlayerKey input as DeleteEnemy, but replies with an Int32 written directly
    /// after status 0.
    /// </summary>
    private void Plunder_212( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();
        Game.PlayerKey pk = default(Game.PlayerKey);
        Game.Game_ProtocolSerializeExtension.Read( __reader, ref pk );

        Log.Debug( "Request({0}): Plunder pk={1}", __session.ID, Log.FormatObjectLazy( pk ) );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            // The int result goes straight to the client; any meaning of particular values is
            // defined by the handler, not here.
            System.Int32 __ret = _handler.Plunder( (PokemonPlayer)__session.GetSession(), pk );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, __ret );
            __output.Write( __ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.Plunder", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    /// <summary>
    /// Takes no arguments and replies with the handler's list of Rival entries, with no log
    /// callbacks.
    /// </summary>
    private void GetRivalList_213( ISession __session, BinaryStreamReader __reader )
    {
        TimeCounter __timer = TimeCounter.BeginNew();
        BinaryStreamWriter __output = new BinaryStreamWriter();


        Log.Debug( "Request({0}): GetRivalList ", __session.ID );

        // 调用服务实现代码

        // called service implementation method
        __output.Write( 1 );
        try
        {
            System.Collections.Generic.List<Pokemon.Rival> __ret = _handler.GetRivalList( (PokemonPlayer)__session.GetSession() );

            __output.Write( 0 );
            Log.Debug( "Reply({0}) {1}", __session.ID, Log.FormatObjectLazy( __ret ) );
            // The explicit IList<Pokemon.Rival> cast, together with the type argument, selects the
            // writer's generic list overload for serializing the whole collection.
            __output.Write<Pokemon.Rival>( (IList<Pokemon.Rival>)__ret );
        }
        catch( ServiceException __e )
        {
            Log.Debug( "\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message );
            WriteErrorReply( __output, __e.ErrCode, __e.Message );
         }
        catch( Exception __e )
        {
            Log.Error( "\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace );
            WriteErrorReply( __output, -1, "generic service error." );
        }
        PerfStatistic.AddItem( "IGameService.GetRivalList", (int)__timer.End() );
        __session.Connection.Write( __output.Buffer, __output.Position );
    }

    #endregion

}
}
