/*
 * Turns binary requests into calls on _handler and sends binary replies back on the session's
 * connection, with one private method per operation. Each method reads its arguments from the
 * reader in a fixed order, casts the session object to PokemonPlayer and calls the matching
 * handler method. Its reply starts with the int 1 and then holds either the int 0 and the result,
 * or an error written through WriteErrorReply. ServiceException codes and messages reach the
 * client as thrown, while any other exception becomes code -1 with a fixed message. Methods whose
 * handler returns a task are async void and send their reply when that task finishes; every method
 * records its elapsed time in PerfStatistic before sending, and EndGYMBattle_605 also reports to
 * the SuccessLog and ExceptionLog callbacks.
 */
#pragma warning disable 1591

namespace Pokemon
{
    using System;
    using System.Collections.Generic;
    using EasyGame;

    public partial class IGameServiceStub : EasyGame.StubBase
    {
        /// <summary>
        /// Reads one int index, passes it with the session's player to _handler.GetYuandanReward
        /// and replies with the returned GetYuandanRewardRet. This is the synchronous pattern that
        /// every non-async method below follows: the handler runs on the caller's thread, and the
        /// reply is on the connection before the method returns.
        /// </summary>
        private void GetYuandanReward_562(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            // Started before the arguments are decoded, so the figure given to PerfStatistic
            // covers reading, the handler call, logging and serialisation. It is taken on success
            // and failure alike, but it does not include the connection write at the end.
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            int p_GetYuandanReward_index;
            // Arguments are read by position, so the order of Read calls must match the order in
            // which the client writes them. A read that throws here is outside the try, so the
            // exception leaves the method and no reply is written.
            __reader.Read(out p_GetYuandanReward_index);
            EasyGame.Log.Debug("Request({0}): GetYuandanReward index={1}", __session.ID,
                p_GetYuandanReward_index);

            // Written on every path before the outcome is known, so a reply always starts with
            // this int whether it carries a result or an error.
            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                // The cast runs inside the try. If GetSession returns an object of another type,
                // the InvalidCastException is caught below and the client gets the generic -1
                // reply. A null session passes the cast and reaches the handler as null.
                GetYuandanRewardRet __ret = _handler.GetYuandanReward(
                    (PokemonPlayer)__session.GetSession(),p_GetYuandanReward_index
                );

                // Written only after the handler returns, so when the handler throws, the buffer
                // holds just the leading 1 at the point where the catch blocks append the error.
                __output.Write((int)0);
                // FormatObjectLazy is used for object results, while the methods below that return
                // a bool or a string pass the value to the logger directly.
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                // ServiceException is the expected failure path: its ErrCode and Message go to the
                // client unchanged and are logged only at debug level.
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                // Any other exception is logged at error level with its stack trace, while the
                // client sees only code -1 and a fixed message, so internal details stay in the
                // server log.
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            // Recorded under the interface-qualified operation name on both the success and the
            // error path, before the reply is sent.
            EasyGame.PerfStatistic.AddItem("IGameService.GetYuandanReward",
                (int)__timer.End());

            // Sends the buffer up to the writer's Position, which counts the bytes written above.
            // The reply goes out once, at the very end, whatever the outcome.
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Same flow as GetYuandanReward_562, with one int index: it calls
        /// _handler.GetSevendaysReward and replies with a GetSevendaysRewardRet.
        /// </summary>
        private void GetSevendaysReward_563(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            int p_GetSevendaysReward_index;
            __reader.Read(out p_GetSevendaysReward_index);
            EasyGame.Log.Debug("Request({0}): GetSevendaysReward index={1}", __session.ID,
                p_GetSevendaysReward_index);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                GetSevendaysRewardRet __ret = _handler.GetSevendaysReward(
                    (PokemonPlayer)__session.GetSession(),p_GetSevendaysReward_index
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.GetSevendaysReward",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads day and then index, in that order, and calls _handler.GetSevendaysTypeReward. Its
        /// result type is GetSevendaysRewardRet, the same as in GetSevendaysReward_563, so both
        /// replies share one layout after the leading ints.
        /// </summary>
        private void GetSevendaysTypeReward_564(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            int p_GetSevendaysTypeReward_day;
            __reader.Read(out p_GetSevendaysTypeReward_day);
            int p_GetSevendaysTypeReward_index;
            __reader.Read(out p_GetSevendaysTypeReward_index);
            EasyGame.Log.Debug("Request({0}): GetSevendaysTypeReward day={1}, index={2}", __session.ID,
                p_GetSevendaysTypeReward_day, p_GetSevendaysTypeReward_index);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                GetSevendaysRewardRet __ret = _handler.GetSevendaysTypeReward(
                    (PokemonPlayer)__session.GetSession(),p_GetSevendaysTypeReward_day, p_GetSevendaysTypeReward_index
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.GetSevendaysTypeReward",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Because this method is async void, it gives control back to its caller at the await on
        /// _handler.GetGymInfos if that task has not finished yet. The reply is built and sent only
        /// when the task completes. Nothing can await this method, so every outcome must be handled
        /// inside it. It reads no arguments and passes only the player.
        /// </summary>
        private async void GetGymInfos_600(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            // The timer spans the await, so the recorded figure includes the time spent waiting
            // for the handler's task, not only the work done on this thread.
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            EasyGame.Log.Debug("Request({0}): GetGymInfos ", __session.ID);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                // The await rethrows both ServiceException and other faults from the returned
                // task, so they are handled by the same catch blocks as in the synchronous
                // methods.
                List<GymInfo> __ret = await _handler.GetGymInfos(
                    (PokemonPlayer)__session.GetSession()
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.GetGymInfos",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads the room id, awaits _handler.EnterGYMRoom and replies with a GymInfo. The method
        /// may return to its caller before the reply is sent, so a caller cannot count on the reply
        /// having been written when the call returns.
        /// </summary>
        private async void EnterGYMRoom_601(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            int p_EnterGYMRoom_id;
            __reader.Read(out p_EnterGYMRoom_id);
            EasyGame.Log.Debug("Request({0}): EnterGYMRoom id={1}", __session.ID,
                p_EnterGYMRoom_id);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                GymInfo __ret = await _handler.EnterGYMRoom(
                    (PokemonPlayer)__session.GetSession(),p_EnterGYMRoom_id
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.EnterGYMRoom",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Synchronous and without arguments: it calls _handler.LeaveGYMRoom and replies with a
        /// bool. The bool goes straight to the debug log, unlike object results, which pass through
        /// FormatObjectLazy.
        /// </summary>
        private void LeaveGYMRoom_602(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            EasyGame.Log.Debug("Request({0}): LeaveGYMRoom ", __session.ID);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                bool __ret = _handler.LeaveGYMRoom(
                    (PokemonPlayer)__session.GetSession()
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.LeaveGYMRoom",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads a gym id, awaits _handler.ResetGYM and replies with the resulting GymInfo. The
        /// reply is written only after the task finishes, as in EnterGYMRoom_601.
        /// </summary>
        private async void ResetGYM_603(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            int p_ResetGYM_id;
            __reader.Read(out p_ResetGYM_id);
            EasyGame.Log.Debug("Request({0}): ResetGYM id={1}", __session.ID,
                p_ResetGYM_id);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                GymInfo __ret = await _handler.ResetGYM(
                    (PokemonPlayer)__session.GetSession(),p_ResetGYM_id
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.ResetGYM",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Takes no arguments. The handler receives only the player, and the reply is the GymInfo
        /// its task produces.
        /// </summary>
        private async void StartGYMBattle_604(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            EasyGame.Log.Debug("Request({0}): StartGYMBattle ", __session.ID);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                GymInfo __ret = await _handler.StartGYMBattle(
                    (PokemonPlayer)__session.GetSession()
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.StartGYMBattle",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads win, attack and the hps list in that order, awaits _handler.EndGYMBattle and
        /// replies with a BattleEndRet. It is the only method here that also reports to the
        /// SuccessLog and ExceptionLog callbacks; both calls use ?. so an unset callback is
        /// skipped.
        /// </summary>
        private async void EndGYMBattle_605(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            bool p_EndGYMBattle_win;
            __reader.Read(out p_EndGYMBattle_win);
            int p_EndGYMBattle_attack;
            __reader.Read(out p_EndGYMBattle_attack);
            List<int> p_EndGYMBattle_hps;
            // Read<int> decodes a whole list of ints. The same list instance goes to the handler
            // and to both log callbacks.
            __reader.Read<int>(out p_EndGYMBattle_hps);
            EasyGame.Log.Debug("Request({0}): EndGYMBattle win={1}, attack={2}, hps={3}", __session.ID,
                p_EndGYMBattle_win, p_EndGYMBattle_attack, Log.FormatObjectLazy(p_EndGYMBattle_hps));

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                BattleEndRet __ret = await _handler.EndGYMBattle(
                    (PokemonPlayer)__session.GetSession(),p_EndGYMBattle_win, p_EndGYMBattle_attack, p_EndGYMBattle_hps
                );
                // Runs after the handler returns but before the 0 is written, inside the try, so
                // if the callback throws, the generic catch below produces the -1 reply instead.
                // The arguments are passed as an anonymous object with named members, together
                // with the result.
                SuccessLog?.Invoke(__session.GetSession(), "结束道馆战斗", new { win = p_EndGYMBattle_win, attack = p_EndGYMBattle_attack, hps = p_EndGYMBattle_hps }, __ret);

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
                // Called only for unexpected exceptions, not for ServiceException, and only after
                // the error reply is already in the buffer. Here the arguments go in a positional
                // object array in read order, with the exception in place of a result.
                ExceptionLog?.Invoke(__session.GetSession(), "结束道馆战斗", new object[] { p_EndGYMBattle_win, p_EndGYMBattle_attack, p_EndGYMBattle_hps }, __e);
            }
            EasyGame.PerfStatistic.AddItem("IGameService.EndGYMBattle",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads id and then pet, calls _handler.SetGymTeam synchronously and replies with its
        /// bool.
        /// </summary>
        private void SetGymTeam_606(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            int p_SetGymTeam_id;
            __reader.Read(out p_SetGymTeam_id);
            int p_SetGymTeam_pet;
            __reader.Read(out p_SetGymTeam_pet);
            EasyGame.Log.Debug("Request({0}): SetGymTeam id={1}, pet={2}", __session.ID,
                p_SetGymTeam_id, p_SetGymTeam_pet);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                bool __ret = _handler.SetGymTeam(
                    (PokemonPlayer)__session.GetSession(),p_SetGymTeam_id, p_SetGymTeam_pet
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.SetGymTeam",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads id, on and off in that order and passes them unchanged to
        /// _handler.SwapGYMTeamMember. For a request carrying 3, 10 and 20, the handler gets id=3,
        /// on=10 and off=20. If the client wrote on and off in the other order, the handler would
        /// receive those two values the other way round.
        /// </summary>
        private void SwapGYMTeamMember_607(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            int p_SwapGYMTeamMember_id;
            __reader.Read(out p_SwapGYMTeamMember_id);
            int p_SwapGYMTeamMember_on;
            __reader.Read(out p_SwapGYMTeamMember_on);
            int p_SwapGYMTeamMember_off;
            __reader.Read(out p_SwapGYMTeamMember_off);
            EasyGame.Log.Debug("Request({0}): SwapGYMTeamMember id={1}, on={2}, off={3}", __session.ID,
                p_SwapGYMTeamMember_id, p_SwapGYMTeamMember_on, p_SwapGYMTeamMember_off);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                bool __ret = _handler.SwapGYMTeamMember(
                    (PokemonPlayer)__session.GetSession(),p_SwapGYMTeamMember_id, p_SwapGYMTeamMember_on, p_SwapGYMTeamMember_off
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.SwapGYMTeamMember",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads one id, calls _handler.SelectGYMTeam and replies with the bool it returns.
        /// </summary>
        private void SelectGYMTeam_608(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            int p_SelectGYMTeam_id;
            __reader.Read(out p_SelectGYMTeam_id);
            EasyGame.Log.Debug("Request({0}): SelectGYMTeam id={1}", __session.ID,
                p_SelectGYMTeam_id);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                bool __ret = _handler.SelectGYMTeam(
                    (PokemonPlayer)__session.GetSession(),p_SelectGYMTeam_id
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.SelectGYMTeam",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads a gym id, awaits _handler.GetGYMRankList and replies with a GetRankListRet. The
        /// timer figure includes the time spent waiting on that task.
        /// </summary>
        private async void GetGYMRankList_609(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            int p_GetGYMRankList_id;
            __reader.Read(out p_GetGYMRankList_id);
            EasyGame.Log.Debug("Request({0}): GetGYMRankList id={1}", __session.ID,
                p_GetGYMRankList_id);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                GetRankListRet __ret = await _handler.GetGYMRankList(
                    (PokemonPlayer)__session.GetSession(),p_GetGYMRankList_id
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.GetGYMRankList",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Synchronous, with no arguments: it replies with the List&lt;TurntableItem&gt; from
        /// _handler.GetGYMTurntableItems, which is formatted lazily for the debug log.
        /// </summary>
        private void GetGYMTurntableItems_610(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            EasyGame.Log.Debug("Request({0}): GetGYMTurntableItems ", __session.ID);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                List<TurntableItem> __ret = _handler.GetGYMTurntableItems(
                    (PokemonPlayer)__session.GetSession()
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.GetGYMTurntableItems",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Calls _handler.DrawGYMTurntable with the player only and replies with its
        /// DrawTurntableRet. Because it runs synchronously, the reply is on the connection before
        /// the method returns.
        /// </summary>
        private void DrawGYMTurntable_611(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            EasyGame.Log.Debug("Request({0}): DrawGYMTurntable ", __session.ID);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                DrawTurntableRet __ret = _handler.DrawGYMTurntable(
                    (PokemonPlayer)__session.GetSession()
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.DrawGYMTurntable",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Calls _handler.BuyGYMBattle with the player only and replies with a BuyGYMBattleRet. A
        /// ServiceException from the handler reaches the client with its own code and message.
        /// </summary>
        private void BuyGYMBattle_612(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            EasyGame.Log.Debug("Request({0}): BuyGYMBattle ", __session.ID);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                BuyGYMBattleRet __ret = _handler.BuyGYMBattle(
                    (PokemonPlayer)__session.GetSession()
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.BuyGYMBattle",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads the male flag, awaits _handler.DiceName and replies with the returned string. That
        /// string is logged directly rather than through FormatObjectLazy.
        /// </summary>
        private async void DiceName_700(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            bool p_DiceName_male;
            __reader.Read(out p_DiceName_male);
            EasyGame.Log.Debug("Request({0}): DiceName male={1}", __session.ID,
                p_DiceName_male);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                string __ret = await _handler.DiceName(
                    (PokemonPlayer)__session.GetSession(),p_DiceName_male
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.DiceName",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads nickName and then male, awaits _handler.CheckSameName and replies with a string.
        /// The nickname comes straight from the request and is passed unchanged to both the debug
        /// log and the handler.
        /// </summary>
        private async void CheckSameName_701(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            string p_CheckSameName_nickName;
            __reader.Read(out p_CheckSameName_nickName);
            bool p_CheckSameName_male;
            __reader.Read(out p_CheckSameName_male);
            EasyGame.Log.Debug("Request({0}): CheckSameName nickName={1}, male={2}", __session.ID,
                p_CheckSameName_nickName, p_CheckSameName_male);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                string __ret = await _handler.CheckSameName(
                    (PokemonPlayer)__session.GetSession(),p_CheckSameName_nickName, p_CheckSameName_male
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.CheckSameName",
                (int)__timer.End());

            __session.Connection.Write(__output.Buffer, __output.Position);
        }
        /// <summary>
        /// Reads one nickName string, awaits _handler.Rename and replies with the bool it returns.
        /// The reply is written after the handler's task finishes or fails.
        /// </summary>
        private async void Rename_702(EasyGame.ISession __session, EasyGame.BinaryStreamReader __reader)
        {
            var __timer = EasyGame.TimeCounter.BeginNew();
            var __output = new EasyGame.BinaryStreamWriter();    // 输出流
            string p_Rename_nickName;
            __reader.Read(out p_Rename_nickName);
            EasyGame.Log.Debug("Request({0}): Rename nickName={1}", __session.ID,
                p_Rename_nickName);

            __output.Write((int)1);
            // 创建返回对象，并且通知服务接口执行
            try
            {
                bool __ret = await _handler.Rename(
                    (PokemonPlayer)__session.GetSession(),p_Rename_nickName
                );

                __output.Write((int)0);
                Log.Debug("Reply({0}) {1}", __session.ID, __ret);
                __output.Write(__ret);
            }
            catch(EasyGame.ServiceException __e) {
                Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
                this.WriteErrorReply(__output, __e.ErrCode, __e.Message);
            }
            catch(System.Exception __e) {
                Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
                this.WriteErrorReply(__output, -1, "generic service error.");
            }
            EasyGame.PerfStatistic.AddItem("IGameService.Rename",
                (int)__timer.End());

            // In the async methods this send runs wherever execution resumes after the await,
            // which is not necessarily the thread that received the request.
            __session.Connection.Write(__output.Buffer, __output.Position);
        }
    }
}
