/*
 * Turns each incoming request on a session into a call on _handler and sends back one reply
 * buffer. Every method follows the same path. It starts a timer and decodes its arguments from the
 * reader in a fixed order. It then writes a leading int 1 and calls the handler, followed by 0 and
 * the result, or by an error reply if the call throws. The async methods await the handler before
 * building the rest of the reply. All methods end by recording the elapsed time under
 * "IGameService.<name>" and writing the filled part of the buffer to the session's connection.
 */
using System;
using EasyGame;
using Game;
namespace Pokemon
{
public partial class IGameServiceStub : StubBase
{

/// <summary>
/// Reads one PlayerKey and passes it, with the session's player, to SetAssistFriend. On success the
/// reply is 1, 0, then the returned value, which is logged as a plain format argument rather than
/// through FormatObjectLazy.
/// </summary>
private void SetAssistFriend_107(ISession __session, BinaryStreamReader __reader)
{
    // The timer starts before any decoding, so the recorded time covers argument reading, the
    // handler call and reply building, but not the final connection write.
    var __timer = TimeCounter.BeginNew();
    // A new writer is made for each request, so no bytes from an earlier reply are in this one;
    // only the bytes up to its Position are sent.
    var __output = new BinaryStreamWriter();
    PlayerKey fkey = default(PlayerKey);
    // fkey starts at its default value and Read fills it through ref. It is the only argument this
    // request carries.
    __reader.Read(ref fkey);
    Log.Debug("Request({0}): SetAssistFriend fkey={1}", __session.ID, Log.FormatObjectLazy(fkey));
    // The 1 is written before the try, so it leads every reply, success or error. The client sees
    // 1, followed either by 0 and the payload or by whatever WriteErrorReply adds.
    __output.Write(1);
    try {
        // The session object is cast to PokemonPlayer. A session object of another type raises
        // InvalidCastException inside the try, which ends in the generic error branch with code
        // -1.
        var __ret = _handler.SetAssistFriend(((PokemonPlayer)__session.GetSession()), fkey);
        // 0 is written only after the handler returns. If the handler throws, no 0 is written, and
        // the error reply follows the leading 1 directly.
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, __ret);
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        // A ServiceException keeps its own ErrCode and Message in the reply and is logged only at
        // debug level. Other exceptions go to Log.Error with the stack trace.
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        // Any other exception reaches the client only as code -1 with a fixed message. Its message
        // and stack trace stay in the server log.
        WriteErrorReply(__output, -1, "generic service error.");
    }
    // This runs after either branch, so failed calls are timed too. The cast truncates the elapsed
    // value to int.
    PerfStatistic.AddItem("IGameService.SetAssistFriend", (int)__timer.End());
    // The write sits after the try, so it runs on success and after either catch.
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Takes no arguments. The handler is awaited, and the 0 and result are only written once that
/// await completes, so the timed span includes the whole wait.
/// </summary>
private async void LoadIAssist_108(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): LoadIAssist ", __session.ID);
    __output.Write(1);
    try {
        var __ret = await _handler.LoadIAssist(((PokemonPlayer)__session.GetSession()));
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.LoadIAssist", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// The awaited handler returns no value, so a successful reply is just 1 and 0 with no payload.
/// </summary>
private async void FriendAssist_109(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): FriendAssist ", __session.ID);
    __output.Write(1);
    try {
        await _handler.FriendAssist(((PokemonPlayer)__session.GetSession()));
        __output.Write(0);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.FriendAssist", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Reads one int and casts it to RankType without a range check. For example, a client sending 99
/// hands the handler (RankType)99 even if no member has that value.
/// </summary>
private async void GetRankList_111(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    RankType rankType = (RankType)__reader.ReadInt();
    Log.Debug("Request({0}): GetRankList rankType={1}", __session.ID, Log.FormatObjectLazy(rankType));
    __output.Write(1);
    try {
        var __ret = await _handler.GetRankList(((PokemonPlayer)__session.GetSession()), rankType);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.GetRankList", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Same shape as LoadIAssist: no arguments, an awaited handler, and the result written after the 0
/// once the await finishes.
/// </summary>
private async void GetMapPlayers_112(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): GetMapPlayers ", __session.ID);
    __output.Write(1);
    try {
        var __ret = await _handler.GetMapPlayers(((PokemonPlayer)__session.GetSession()));
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.GetMapPlayers", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Synchronous: the handler's result is written and the reply sent before the method returns, with
/// no await in between.
/// </summary>
private void LoadActivities_113(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): LoadActivities ", __session.ID);
    __output.Write(1);
    try {
        var __ret = _handler.LoadActivities(((PokemonPlayer)__session.GetSession()));
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.LoadActivities", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Synchronous, argument-free request. The reply payload is whatever GetActivityInfo returns for
/// the player.
/// </summary>
private void GetActivityInfo_114(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): GetActivityInfo ", __session.ID);
    __output.Write(1);
    try {
        var __ret = _handler.GetActivityInfo(((PokemonPlayer)__session.GetSession()));
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.GetActivityInfo", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Decodes two arguments in order: an int cast unchecked to ActivityType, then an int id. Each read
/// continues where the previous one stopped, so this order must match how the client wrote them.
/// </summary>
private void GetActivityReward_115(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    ActivityType type = (ActivityType)__reader.ReadInt();
    int id;
    __reader.Read(out id);
    Log.Debug("Request({0}): GetActivityReward type={1}, id={2}", __session.ID, Log.FormatObjectLazy(type), id);
    __output.Write(1);
    try {
        var __ret = _handler.GetActivityReward(((PokemonPlayer)__session.GetSession()), type, id);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.GetActivityReward", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Besides the usual reply, this reports to the SuccessLog hook after a successful call and to
/// ExceptionLog after an exception other than ServiceException. Both hooks get the same label
/// string.
/// </summary>
private void GetHuoZhuanPan_116(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): GetHuoZhuanPan ", __session.ID);
    __output.Write(1);
    try {
        var __ret = _handler.GetHuoZhuanPan(((PokemonPlayer)__session.GetSession()));
        var player = ((PokemonPlayer)__session.GetSession());
        // The ?. means nothing is called when no SuccessLog is attached. Because this runs before
        // the 0 is written, it only sees calls whose handler returned normally. The empty
        // anonymous object is passed because this request has no arguments.
        SuccessLog?.Invoke(player, "转盘", new { }, __ret);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, __ret);
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
        var player = ((PokemonPlayer)__session.GetSession());
        // Only exceptions other than ServiceException reach ExceptionLog. A ServiceException is
        // logged and replied to but not passed to this hook. The argument list here is an empty
        // object array.
        ExceptionLog?.Invoke(player, "转盘", new object[] { }, __e);
    }
    PerfStatistic.AddItem("IGameService.GetHuoZhuanPan", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Its only argument is a category, read as an int and cast to QuestCategory with no check. Any int
/// value reaches GetQuests as is.
/// </summary>
private void GetQuests_120(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    var category = (QuestCategory)__reader.ReadInt();
    Log.Debug("Request({0}): GetQuests category={1}", __session.ID, Log.FormatObjectLazy(category));
    __output.Write(1);
    try {
        var __ret = _handler.GetQuests(((PokemonPlayer)__session.GetSession()), category);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.GetQuests", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Reads a single int id, logs it directly, and passes it to GetQuestReward. Nothing here limits
/// its range.
/// </summary>
private void GetQuestReward_121(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    int id;
    __reader.Read(out id);
    Log.Debug("Request({0}): GetQuestReward id={1}", __session.ID, id);
    __output.Write(1);
    try {
        var __ret = _handler.GetQuestReward(((PokemonPlayer)__session.GetSession()), id);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.GetQuestReward", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Same decoding as GetQuestReward, a single int id, but it dispatches to GetActiveReward.
/// </summary>
private void GetActiveReward_122(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    int id;
    __reader.Read(out id);
    Log.Debug("Request({0}): GetActiveReward id={1}", __session.ID, id);
    __output.Write(1);
    try {
        var __ret = _handler.GetActiveReward(((PokemonPlayer)__session.GetSession()), id);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.GetActiveReward", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// No arguments. The reply is 1, 0 and the value GetSignReward returns, logged through
/// FormatObjectLazy.
/// </summary>
private void GetSignReward_123(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): GetSignReward ", __session.ID);
    __output.Write(1);
    try {
        var __ret = _handler.GetSignReward(((PokemonPlayer)__session.GetSession()));
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.GetSignReward", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Like GetHuoZhuanPan, it notifies SuccessLog on success and ExceptionLog on an unexpected failure
/// under one label. The result is both passed to SuccessLog and logged as a plain format argument.
/// </summary>
private void BuyGrowthPlan_124(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): BuyGrowthPlan ", __session.ID);
    __output.Write(1);
    try {
        var __ret = _handler.BuyGrowthPlan(((PokemonPlayer)__session.GetSession()));
        var player = ((PokemonPlayer)__session.GetSession());
        SuccessLog?.Invoke(player, "购买成长计划", new { }, __ret);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, __ret);
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
        var player = ((PokemonPlayer)__session.GetSession());
        ExceptionLog?.Invoke(player, "购买成长计划", new object[] { }, __e);
    }
    PerfStatistic.AddItem("IGameService.BuyGrowthPlan", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Same hook pattern as BuyGrowthPlan, with its own label. The result is logged through
/// FormatObjectLazy instead.
/// </summary>
private void GetFunctionOpenReward_125(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): GetFunctionOpenReward ", __session.ID);
    __output.Write(1);
    try {
        var __ret = _handler.GetFunctionOpenReward(((PokemonPlayer)__session.GetSession()));
        var player = ((PokemonPlayer)__session.GetSession());
        SuccessLog?.Invoke(player, "功能开放", new { }, __ret);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
        var player = ((PokemonPlayer)__session.GetSession());
        ExceptionLog?.Invoke(player, "功能开放", new object[] { }, __e);
    }
    PerfStatistic.AddItem("IGameService.GetFunctionOpenReward", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Synchronous query with no arguments and no hooks. The reply is 1, 0 and the GetSignInfo result.
/// </summary>
private void GetSignInfo_126(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): GetSignInfo ", __session.ID);
    __output.Write(1);
    try {
        var __ret = _handler.GetSignInfo(((PokemonPlayer)__session.GetSession()));
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.GetSignInfo", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Reads three arguments in this order: an int icon, an int cast to GuildBuildingType, then a
/// string name. For example, a client writing 3, 1 and a name arrives as icon=3 and
/// buildingType=(GuildBuildingType)1, with the name after them.
/// </summary>
private async void CreateGuild_130(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    int icon;
    __reader.Read(out icon);
    GuildBuildingType buildingType = (GuildBuildingType)__reader.ReadInt();
    string name;
    __reader.Read(out name);
    Log.Debug("Request({0}): CreateGuild icon={1}, buildingType={2}, name={3}", __session.ID, icon, Log.FormatObjectLazy(buildingType), name);
    __output.Write(1);
    try {
        var __ret = await _handler.CreateGuild(((PokemonPlayer)__session.GetSession()), icon, buildingType, name);
        var player = ((PokemonPlayer)__session.GetSession());
        // Unlike the argument-free methods, this hook receives an anonymous object holding icon,
        // buildingType and name, so the logged entry carries the request's values next to the
        // result.
        SuccessLog?.Invoke(player, "创建公会", new { icon, buildingType, name }, __ret);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(__ret));
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
        var player = ((PokemonPlayer)__session.GetSession());
        // The same three values are passed as an object array in decode order. They are still in
        // scope here because they were read before the try.
        ExceptionLog?.Invoke(player, "创建公会", new object[] { icon, buildingType, name }, __e);
    }
    PerfStatistic.AddItem("IGameService.CreateGuild", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Calls Dissolve with the session's player and ignores any return value. Success is reported as 1
/// and 0 only, and any exception follows the shared error branches.
/// </summary>
private void Dissolve_131(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    Log.Debug("Request({0}): Dissolve ", __session.ID);
    __output.Write(1);
    try {
        _handler.Dissolve(((PokemonPlayer)__session.GetSession()));
        __output.Write(0);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.Dissolve", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}

/// <summary>
/// Reads one int id and passes it to ApplyJoinGuild. The returned value is written after the 0 and
/// logged as a plain format argument.
/// </summary>
private void ApplyJoinGuild_132(ISession __session, BinaryStreamReader __reader)
{
    var __timer = TimeCounter.BeginNew();
    var __output = new BinaryStreamWriter();
    int id;
    __reader.Read(out id);
    Log.Debug("Request({0}): ApplyJoinGuild id={1}", __session.ID, id);
    __output.Write(1);
    try {
        var __ret = _handler.ApplyJoinGuild(((PokemonPlayer)__session.GetSession()), id);
        __output.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, __ret);
        __output.Write(__ret);
    } catch(ServiceException __e) {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, __e.ErrCode, __e.Message);
        WriteErrorReply(__output, __e.ErrCode, __e.Message);
    } catch(Exception __e) {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, __e.Message, __e.StackTrace);
        WriteErrorReply(__output, -1, "generic service error.");
    }
    PerfStatistic.AddItem("IGameService.ApplyJoinGuild", (int)__timer.End());
    __session.Connection.Write(__output.Buffer, __output.Position);
}
}
}
