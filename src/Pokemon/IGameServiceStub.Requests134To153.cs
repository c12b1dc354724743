/*
 * Decodes guild-related client requests from a binary stream, passes them to the game handler
 * along with the caller's player, and writes one reply per request to the session's connection.
 * Each method follows the same sequence: start a timer, read the arguments in wire order, log the
 * request, and write a leading 1. It then calls the handler inside a try and writes 0 plus any
 * result on success, or an error reply on failure. Service errors keep their own code and message,
 * while any other exception is reported as code -1 with a generic text. Every method then records
 * its elapsed time under an "IGameService." key and sends the buffered bytes, and a few also
 * notify the optional SuccessLog and ExceptionLog delegates.
 */
namespace Pokemon
{
    using System;
    using System.Collections.Generic;
    using Game;
    using EasyGame;
    using Pokemon;

    public partial class IGameServiceStub : StubBase
    {
        /// <summary>
        /// 退出公会
        /// </summary>
        void QuitGuild_134(ISession __session, BinaryStreamReader __reader)
        {
            // The timer starts before any argument is read and is stopped before the network
            // write. The recorded figure therefore covers decoding, the handler call and reply
            // encoding, but not sending.
            TimeCounter __timer = TimeCounter.BeginNew();
            // A fresh writer holds the whole reply for this request. Nothing reaches the
            // connection until the final Write, so the reply goes out as one buffer.
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): QuitGuild ", __session.ID);
            // The 1 is written before the try, so it heads every reply from this method, whether
            // the handler succeeds or throws.
            __writer.Write(1);
            try
            {
        // QuitGuild returns nothing, so success is shown only by the 0 that follows. The cast of
        // the session object to PokemonPlayer is inside the try, so a session of another type ends
        // up in the generic catch.
        _handler.QuitGuild((Pokemon.PokemonPlayer)__session.GetSession());

                // Written only if the handler returned without throwing. On failure, the writer
                // still holds just the leading 1 when WriteErrorReply is called, so the error
                // reply directly follows it.
                __writer.Write(0);
            }
            catch (EasyGame.ServiceException e)
            {
                // ServiceException is the expected failure path. It is logged at Debug level, and
                // its own ErrCode and Message are passed to the client unchanged.
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                // Any other exception is logged at Error level with its stack trace. The client
                // sees only code -1 and a fixed message, so internal details stay in the server
                // log.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            // This runs after both catch blocks, so failed requests are timed under the same key
            // as successful ones.
            EasyGame.PerfStatistic.AddItem("IGameService.QuitGuild", __timer.End());
            // Sends the bytes from the start of the buffer up to Position, which is exactly what
            // was written for this reply. An exception thrown here is outside the try and does not
            // become an error reply.
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 请求公会基本信息
        /// </summary>
        void GetGuildBaseInfo_135(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetGuildBaseInfo ", __session.ID);
            __writer.Write(1);
            try
            {
                // The handler takes only the player, so this request carries no arguments and the
                // reader is not touched.
                Pokemon.GuildBaseInfo ___result = _handler.GetGuildBaseInfo((Pokemon.PokemonPlayer)__session.GetSession());
                // For methods that return data, the 0 comes before the payload, so the client
                // reads the status first and then decodes a GuildBaseInfo.
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                // The writer's overload for GuildBaseInfo decides the encoding, and the client
                // must decode the same type after the 0.
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.GetGuildBaseInfo", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 请求公会申请列表
        /// </summary>
        void GetGuildApplicationList_136(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetGuildApplicationList ", __session.ID);
            __writer.Write(1);
            try
            {
                // Returns a list of PlayerInfo. How an empty list is laid out on the wire is
                // decided by the writer overload for that list type, not here.
                List<Pokemon.PlayerInfo> ___result = _handler.GetGuildApplicationList((Pokemon.PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.GetGuildApplicationList", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 请求留言列表
        /// </summary>
        void GetGuildMessageList_137(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetGuildMessageList ", __session.ID);
            __writer.Write(1);
            try
            {
                // Same reply shape as the application list, but the payload is a list of Message.
                List<Pokemon.Message> ___result = _handler.GetGuildMessageList((Pokemon.PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.GetGuildMessageList", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 公会日志
        /// </summary>
        void GetGuildJournal_138(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetGuildJournal ", __session.ID);
            __writer.Write(1);
            try
            {
                // Journal entries come back as a list of GuildJournal and are written after the 0,
                // like the other list replies.
                List<Pokemon.GuildJournal> ___result = _handler.GetGuildJournal((Pokemon.PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.GetGuildJournal", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 捐献
        /// </summary>
        void Donate_139(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            // Two enum arguments arrive as consecutive ints, building type first and then donate
            // type. For example, ints 2 then 1 become (GuildBuildingType)2 and (DonateType)1, and
            // swapping the read order would pair each value with the wrong enum.
            Pokemon.GuildBuildingType ___buildingType;
            ___buildingType = (Pokemon.GuildBuildingType)__reader.ReadInt();Pokemon.DonateType ___donateType;
            // The cast does not check that the int is a defined member of the enum, so an unknown
            // number is handed to the handler unchanged.
            ___donateType = (Pokemon.DonateType)__reader.ReadInt();
            Log.Debug("Request({0}): Donate buildingType={1}, donateType={2}", __session.ID, Log.FormatObjectLazy(___buildingType), Log.FormatObjectLazy(___donateType));
            __writer.Write(1);
            try
            {
                // The result type is inferred from the handler's return, and the Debug reply log
                // passes it directly instead of through FormatObjectLazy.
                var ___result = _handler.Donate((Pokemon.PokemonPlayer)__session.GetSession(), ___buildingType, ___donateType);
                // SuccessLog is optional and runs only after the handler has returned. It receives
                // the player, a label, the arguments as an anonymous object with named fields, and
                // the result. It runs before the 0 is written, so an exception from it is treated
                // like a handler failure.
                SuccessLog?.Invoke((Pokemon.PokemonPlayer)__session.GetSession(), "公会捐献", new { buildingType = ___buildingType, donateType = ___donateType }, ___result);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, ___result);
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                // ExceptionLog runs only in the generic catch, so a ServiceException is never
                // passed to it. The arguments go in a positional object array in read order, and
                // the call comes after WriteErrorReply, so the error reply is already in the
                // buffer.
                ExceptionLog?.Invoke((Pokemon.PokemonPlayer)__session.GetSession(), "公会捐献", new object[] { ___buildingType, ___donateType }, e);
            }

            EasyGame.PerfStatistic.AddItem("IGameService.Donate", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 请求公会成员列表
        /// </summary>
        void GetGuildMemberList_140(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetGuildMemberList ", __session.ID);
            __writer.Write(1);
            try
            {
                // Returns GuildMemberInfo entries, and no arguments are read from the request.
                List<Pokemon.GuildMemberInfo> ___result = _handler.GetGuildMemberList((Pokemon.PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.GetGuildMemberList", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 留言
        /// </summary>
        void LeaveMessage_141(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            string ___content;
            // The content string is the only argument. Reading happens before the try, so if the
            // read throws, the exception leaves this method with no error reply and no perf
            // record.
            __reader.Read(out ___content);
            Log.Debug("Request({0}): LeaveMessage content={1}", __session.ID, ___content);
            __writer.Write(1);
            try
            {
        // No result is returned, so, as with QuitGuild, the reply is only the leading 1 and, on
        // success, a 0.
        _handler.LeaveMessage((Pokemon.PokemonPlayer)__session.GetSession(), ___content);

                __writer.Write(0);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.LeaveMessage", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 公告
        /// </summary>
        void SetNotice_142(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            string ___notice;
            // One string holds the notice text. No length or permission check is applied here, so
            // any such rule is up to the handler.
            __reader.Read(out ___notice);
            Log.Debug("Request({0}): SetNotice notice={1}", __session.ID, ___notice);
            __writer.Write(1);
            try
            {
        _handler.SetNotice((Pokemon.PokemonPlayer)__session.GetSession(), ___notice);

                __writer.Write(0);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.SetNotice", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 宣言
        /// </summary>
        void SetDeclaration_143(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            string ___dec;
            // Same layout as SetNotice: one string in and a status-only reply out.
            __reader.Read(out ___dec);
            Log.Debug("Request({0}): SetDeclaration dec={1}", __session.ID, ___dec);
            __writer.Write(1);
            try
            {
        _handler.SetDeclaration((Pokemon.PokemonPlayer)__session.GetSession(), ___dec);

                __writer.Write(0);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.SetDeclaration", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 查看公会列表
        /// </summary>
        void GetGuildList_144(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetGuildList ", __session.ID);
            __writer.Write(1);
            try
            {
                // Where GetGuildBaseInfo returns a single GuildBaseInfo, this returns a list of
                // them, and no arguments are read.
                List<Pokemon.GuildBaseInfo> ___result = _handler.GetGuildList((Pokemon.PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.GetGuildList", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 查看公会信息
        /// </summary>
        void QueryGuildInfo_145(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int ___guildId;
            // The guild id is read as a single int and passed on unchecked. What happens for an id
            // that matches no guild is decided by the handler.
            __reader.Read(out ___guildId);
            Log.Debug("Request({0}): QueryGuildInfo guildId={1}", __session.ID, ___guildId);
            __writer.Write(1);
            try
            {
                // Returns the same GuildBaseInfo type as GetGuildBaseInfo, but the guild is
                // selected by the guildId argument.
                Pokemon.GuildBaseInfo ___result = _handler.QueryGuildInfo((Pokemon.PokemonPlayer)__session.GetSession(), ___guildId);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.QueryGuildInfo", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 任命
        /// </summary>
        void Appoint_146(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            // The PlayerKey is read through a ref overload into a default-initialized value. The
            // position follows as an int cast to GuildPositionType, again without a range check.
            Game.PlayerKey ___pk = default(Game.PlayerKey);
            __reader.Read(ref ___pk);Pokemon.GuildPositionType ___position;
            ___position = (Pokemon.GuildPositionType)__reader.ReadInt();
            Log.Debug("Request({0}): Appoint pk={1}, position={2}", __session.ID, Log.FormatObjectLazy(___pk), Log.FormatObjectLazy(___position));
            __writer.Write(1);
            try
            {
                // Unlike Donate, appointments make no SuccessLog or ExceptionLog call. Only the
                // Debug log and the perf statistic record them.
                var ___result = _handler.Appoint((Pokemon.PokemonPlayer)__session.GetSession(), ___pk, ___position);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, ___result);
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.Appoint", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 压制公会Boss
        /// </summary>
        void OpenGuildBoss_147(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int ___id;
            // The single int id is passed straight to the handler.
            __reader.Read(out ___id);
            Log.Debug("Request({0}): OpenGuildBoss id={1}", __session.ID, ___id);
            __writer.Write(1);
            try
            {
                // The reply carries a GuildBossInfo, the same type that EnterGuildBoss and
                // EndGuildBoss return.
                Pokemon.GuildBossInfo ___result = _handler.OpenGuildBoss((Pokemon.PokemonPlayer)__session.GetSession(), ___id);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.OpenGuildBoss", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 进入挑战
        /// </summary>
        void EnterGuildBoss_148(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            // Wire order is the PlayerKey followed by the boss id. EndGuildBoss starts with the
            // same two values and appends an attack list.
            Game.PlayerKey ___pk = default(Game.PlayerKey);
            __reader.Read(ref ___pk);int ___id;
            __reader.Read(out ___id);
            Log.Debug("Request({0}): EnterGuildBoss pk={1}, id={2}", __session.ID, Log.FormatObjectLazy(___pk), ___id);
            __writer.Write(1);
            try
            {
                Pokemon.GuildBossInfo ___result = _handler.EnterGuildBoss((Pokemon.PokemonPlayer)__session.GetSession(), ___pk, ___id);
                // Recorded through SuccessLog under its own label, with pk and id as named fields.
                SuccessLog?.Invoke((Pokemon.PokemonPlayer)__session.GetSession(), "进入公会BOSS", new { pk = ___pk, id = ___id }, ___result);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                // Receives pk and id in read order, and only for exceptions other than
                // ServiceException.
                ExceptionLog?.Invoke((Pokemon.PokemonPlayer)__session.GetSession(), "进入公会BOSS", new object[] { ___pk, ___id }, e);
            }

            EasyGame.PerfStatistic.AddItem("IGameService.EnterGuildBoss", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 结束公会Boss战
        /// </summary>
        void EndGuildBoss_149(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Game.PlayerKey ___pk = default(Game.PlayerKey);
            __reader.Read(ref ___pk);int ___id;
            // The attack values arrive as a list of doubles after the id. Their count and range
            // are not checked here and go straight to the handler.
            __reader.Read(out ___id);List<double> ___attack;
            __reader.Read(out ___attack);
            Log.Debug("Request({0}): EndGuildBoss pk={1}, id={2}, attack={3}", __session.ID, Log.FormatObjectLazy(___pk), ___id, Log.FormatObjectLazy(___attack));
            __writer.Write(1);
            try
            {
                Pokemon.GuildBossInfo ___result = _handler.EndGuildBoss((Pokemon.PokemonPlayer)__session.GetSession(), ___pk, ___id, ___attack);
                // The attack list is included in the SuccessLog record next to pk and id, so the
                // logged entry holds every argument of the request.
                SuccessLog?.Invoke((Pokemon.PokemonPlayer)__session.GetSession(), "结束公会BOSS", new { pk = ___pk, id = ___id, attack = ___attack }, ___result);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                // The object array holds the three values in the order they were read, matching
                // the anonymous object in the success path.
                ExceptionLog?.Invoke((Pokemon.PokemonPlayer)__session.GetSession(), "结束公会BOSS", new object[] { ___pk, ___id, ___attack }, e);
            }

            EasyGame.PerfStatistic.AddItem("IGameService.EndGuildBoss", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 请求公会Boss列表
        /// </summary>
        void GetGuildBossList_151(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            Log.Debug("Request({0}): GetGuildBossList ", __session.ID);
            __writer.Write(1);
            try
            {
                // Lists GuildBossInfo entries, and no arguments are read from the request.
                List<Pokemon.GuildBossInfo> ___result = _handler.GetGuildBossList((Pokemon.PokemonPlayer)__session.GetSession());
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.GetGuildBossList", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 发放公会Boss战奖励
        /// </summary>
        void SendGuildBossReward_152(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int ___bossId;
            // The boss id is the only argument and is passed unchecked.
            __reader.Read(out ___bossId);
            Log.Debug("Request({0}): SendGuildBossReward bossId={1}", __session.ID, ___bossId);
            __writer.Write(1);
            try
            {
                // No SuccessLog or ExceptionLog call is made here, so only the Debug log and the
                // perf statistic record this request.
                var ___result = _handler.SendGuildBossReward((Pokemon.PokemonPlayer)__session.GetSession(), ___bossId);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, ___result);
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
            }

            EasyGame.PerfStatistic.AddItem("IGameService.SendGuildBossReward", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
        /// <summary>
        /// 寄放宝可梦
        /// </summary>
        void LeavePokemon_153(ISession __session, BinaryStreamReader __reader)
        {
            TimeCounter __timer = TimeCounter.BeginNew();
            BinaryStreamWriter __writer = new BinaryStreamWriter();
            int ___id;
            // A single int id is read and passed to the handler.
            __reader.Read(out ___id);
            Log.Debug("Request({0}): LeavePokemon id={1}", __session.ID, ___id);
            __writer.Write(1);
            try
            {
                Pokemon.LeavePokemonInfo ___result = _handler.LeavePokemon((Pokemon.PokemonPlayer)__session.GetSession(), ___id);
                // SuccessLog records the id and the returned LeavePokemonInfo under its own label
                // before the 0 and the payload are written.
                SuccessLog?.Invoke((Pokemon.PokemonPlayer)__session.GetSession(), "公会寄放宝可梦", new { id = ___id }, ___result);
                __writer.Write(0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(___result));
                __writer.Write(___result);
            }
            catch (EasyGame.ServiceException e)
            {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, e.ErrCode, e.Message);
                WriteErrorReply(__writer, e.ErrCode, e.Message);
            }
            catch (Exception e)
            {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, e.Message, e.StackTrace);
                WriteErrorReply(__writer, -1, "generic service error.");
                // Mirrors the success record, with the id in an object array. As in the other
                // logged methods, it follows WriteErrorReply.
                ExceptionLog?.Invoke((Pokemon.PokemonPlayer)__session.GetSession(), "公会寄放宝可梦", new object[] { ___id }, e);
            }

            EasyGame.PerfStatistic.AddItem("IGameService.LeavePokemon", __timer.End());
            __session.Connection.Write(__writer.Buffer, __writer.Position);
        }
    }
}
