/*
 * Decodes client requests for rank-PvP member lists, home, furniture and artifact actions, a
 * follow-love update and a grid unlock, then passes each one to the shared _handler along with the
 * session's player and writes the reply back on the same connection. Every method follows the same
 * sequence: start a TimeCounter, read any arguments from __reader, write a leading 1, and call
 * _handler inside a try. It then writes 0 and the result or an error reply, records the elapsed
 * time in PerfStatistic, and sends the written bytes. Most of the methods also report to the
 * SuccessLog and ExceptionLog callbacks when those are set.
 */
using System;
using System.Collections.Generic;
using EasyGame;

namespace Pokemon
{
  public partial class IGameServiceStub : StubBase
  {

    /// <summary>
    /// Reads no arguments from __reader. The reply is the leading 1, followed by either 0 and the
    /// serialized RankPvPMemberInfo list, or whatever WriteErrorReply appends on failure.
    /// </summary>
    private void GetJinJiMembers_406(ISession __session, BinaryStreamReader __reader)
    {
      // Started before any decoding or handler work, so the PerfStatistic sample taken at the end
      // covers the handler call and serialization. It does not cover the socket write that
      // follows.
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      Log.Debug("Request({0}): GetJinJiMembers ", __session.ID);
      // Written outside the try, so it comes first in both success and error replies. On success a
      // 0 follows it; on failure WriteErrorReply writes next instead.
      writer.Write(1);
      try
      {
        // The session object is cast to PokemonPlayer inside the try. A session of any other type
        // therefore raises InvalidCastException, which lands in the generic catch and produces the
        // -1 reply rather than escaping the method.
        List<RankPvPMemberInfo> memberInfoList = this._handler.GetJinJiMembers((PokemonPlayer) __session.GetSession());
        // The 0 is written only after the handler returns. If the handler throws, the buffer holds
        // just the leading 1 when WriteErrorReply runs.
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(memberInfoList));
        writer.Write<RankPvPMemberInfo>((IList<RankPvPMemberInfo>) memberInfoList);
      }
      catch (ServiceException ex)
      {
        // A ServiceException carries its own ErrCode and message, which are passed to the client
        // unchanged. They are logged only at debug level, unlike unexpected exceptions below.
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        // Any other exception is logged at error level with its stack trace. The client gets only
        // the fixed code -1 and a generic text instead of ex.Message.
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
      }
      // Placed after the try/catch, so it runs on both the success and error paths. The elapsed
      // value is cast to int and recorded under the IGameService-prefixed method name.
      PerfStatistic.AddItem("IGameService.GetJinJiMembers", (int) timeCounter.End());
      // Sends writer.Buffer up to writer.Position, which is exactly the bytes written above. A
      // reply goes out whether the handler succeeded or failed.
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Has the same reply shape as GetJinJiMembers, a RankPvPMemberInfo list, but the list is
    /// filled by _handler.GetSignUpMembers. Like GetJinJiMembers, it calls neither SuccessLog nor
    /// ExceptionLog.
    /// </summary>
    private void GetSignUpMembers_407(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      Log.Debug("Request({0}): GetSignUpMembers ", __session.ID);
      writer.Write(1);
      try
      {
        List<RankPvPMemberInfo> memberInfoList = this._handler.GetSignUpMembers((PokemonPlayer) __session.GetSession());
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(memberInfoList));
        // The List is cast to IList<RankPvPMemberInfo> so that the generic list overload of Write
        // is chosen for the payload after the 0 status.
        writer.Write<RankPvPMemberInfo>((IList<RankPvPMemberInfo>) memberInfoList);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
      }
      PerfStatistic.AddItem("IGameService.GetSignUpMembers", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Takes no request arguments and returns the player's MyHomeInfo. It invokes no SuccessLog or
    /// ExceptionLog on either path.
    /// </summary>
    private void GetMyHomeInfo_500(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      Log.Debug("Request({0}): GetMyHomeInfo ", __session.ID);
      writer.Write(1);
      try
      {
        MyHomeInfo myHomeInfo = this._handler.GetMyHomeInfo((PokemonPlayer) __session.GetSession());
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(myHomeInfo));
        // Called as a static method on Pokemon_ProtocolSerializeExtension, passing the writer,
        // which selects the MyHomeInfo serializer. The client must decode that layout after the 0
        // status.
        Pokemon_ProtocolSerializeExtension.Write(writer, myHomeInfo);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
      }
      PerfStatistic.AddItem("IGameService.GetMyHomeInfo", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// On success, SuccessLog receives the raw session, a fixed label, an empty anonymous object
    /// (since there are no arguments) and the UpgradeHomeRet. On an unexpected exception,
    /// ExceptionLog receives the same label, an empty object array and the exception.
    /// </summary>
    private void UpgradeHome_501(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      Log.Debug("Request({0}): UpgradeHome ", __session.ID);
      writer.Write(1);
      try
      {
        UpgradeHomeRet upgradeHomeRet = this._handler.UpgradeHome((PokemonPlayer) __session.GetSession());
        // The delegate is copied to a local before the null check. If SuccessLog is cleared
        // between the check and the call, the non-null copy is still invoked instead of throwing
        // NullReferenceException.
        var successLog = this.SuccessLog;
        // SuccessLog runs before the 0 status is written. If the callback throws, the buffer still
        // holds only the leading 1, so the catch blocks send an error reply even though
        // _handler.UpgradeHome has already returned.
        if (successLog != null)
          successLog(__session.GetSession(), "升级家园", new
          {}, upgradeHomeRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(upgradeHomeRet));
        Pokemon_ProtocolSerializeExtension.Write(writer, upgradeHomeRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        // ExceptionLog is reached only from this generic catch; a ServiceException is never
        // reported to it. Copying to a local here works the same way as for SuccessLog.
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "升级家园", new object[0], ex);
      }
      PerfStatistic.AddItem("IGameService.UpgradeHome", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Reads one int id before the try and passes it to _handler.MakeFurniture. The reply payload
    /// is an UpMakeFurnitureRet.
    /// </summary>
    private void MakeFurniture_502(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int id;
      // Decoding happens outside the try. If reading throws, the exception leaves this method: no
      // reply is written and no PerfStatistic sample is recorded.
      __reader.Read(out id);
      Log.Debug("Request({0}): MakeFurniture id={1}", __session.ID, id);
      writer.Write(1);
      try
      {
        UpMakeFurnitureRet makeFurnitureRet = this._handler.MakeFurniture((PokemonPlayer) __session.GetSession(), id);
        var successLog = this.SuccessLog;
        // The anonymous object { id } given to SuccessLog and the object[] { id } given to
        // ExceptionLog carry the same single argument, so both callbacks see the value the client
        // sent.
        if (successLog != null)
          successLog(__session.GetSession(), "制作家具", new
          {
            id = id
          }, makeFurnitureRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(makeFurnitureRet));
        Pokemon_ProtocolSerializeExtension.Write(writer, makeFurnitureRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "制作家具", new object[1]
          {
            id
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.MakeFurniture", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Uses the same int-id request and UpMakeFurnitureRet reply as MakeFurniture, but routes to
    /// _handler.UpgradeFurniture. The two methods differ only in the handler call, the log text and
    /// the callback label.
    /// </summary>
    private void UpgradeFurniture_503(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int id;
      __reader.Read(out id);
      Log.Debug("Request({0}): UpgradeFurniture id={1}", __session.ID, id);
      writer.Write(1);
      try
      {
        // If the id is unknown or unaffordable, whatever the handler throws decides the reply. A
        // ServiceException keeps its own code, while anything else becomes -1 and goes to
        // ExceptionLog.
        UpMakeFurnitureRet furnitureRet = this._handler.UpgradeFurniture((PokemonPlayer) __session.GetSession(), id);
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "家具升级", new
          {
            id = id
          }, furnitureRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(furnitureRet));
        Pokemon_ProtocolSerializeExtension.Write(writer, furnitureRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "家具升级", new object[1]
          {
            id
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.UpgradeFurniture", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Reads a single int into itemids, which the debug line prints as id=, and passes it to
    /// _handler.FGashapon. The reply payload is a GashaponRet.
    /// </summary>
    private void FGashapon_504(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int itemids;
      __reader.Read(out itemids);
      Log.Debug("Request({0}): FGashapon id={1}", __session.ID, itemids);
      writer.Write(1);
      try
      {
        GashaponRet gashaponRet = this._handler.FGashapon((PokemonPlayer) __session.GetSession(), itemids);
        // The argument appears under the property name itemids in SuccessLog, and as the only
        // element of the object array in ExceptionLog.
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "家园寻宝搜神", new
          {
            itemids = itemids
          }, gashaponRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(gashaponRet));
        Pokemon_ProtocolSerializeExtension.Write(writer, gashaponRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "家园寻宝搜神", new object[1]
          {
            itemids
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.FGashapon", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Takes no arguments and returns a GetMailItemRet from _handler.FSearch. Both callbacks
    /// receive empty argument containers: new {} for success and new object[0] for exceptions.
    /// </summary>
    private void FSearch_505(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      Log.Debug("Request({0}): FSearch ", __session.ID);
      writer.Write(1);
      try
      {
        GetMailItemRet getMailItemRet = this._handler.FSearch((PokemonPlayer) __session.GetSession());
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "家园搜素", new
          {}, getMailItemRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(getMailItemRet));
        // Whether the returned GetMailItemRet is empty or full, it is serialized the same way. No
        // check on its contents happens here.
        Pokemon_ProtocolSerializeExtension.Write(writer, getMailItemRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "家园搜素", new object[0], ex);
      }
      PerfStatistic.AddItem("IGameService.FSearch", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Decodes a List&lt;FurnitureInfoData&gt; and returns the handler's bool. Unlike the other
    /// home requests that take arguments, it reports to neither callback.
    /// </summary>
    private void SavePlaced_506(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      List<FurnitureInfoData> placed;
      // The generic Read<FurnitureInfoData> decodes a whole list, so the client must send the
      // matching list encoding. The entire list is also passed to the debug request line.
      __reader.Read<FurnitureInfoData>(out placed);
      Log.Debug("Request({0}): SavePlaced placed={1}", __session.ID, Log.FormatObjectLazy(placed));
      writer.Write(1);
      try
      {
        bool flag = this._handler.SavePlaced((PokemonPlayer) __session.GetSession(), placed);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, flag);
        // The bool is written directly with writer.Write rather than through
        // Pokemon_ProtocolSerializeExtension, so the payload after the 0 status is a single bool.
        writer.Write(flag);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
      }
      PerfStatistic.AddItem("IGameService.SavePlaced", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Works like MakeFurniture but for artifacts: one int id in, an UpMakeArtifactRet out, with
    /// the same SuccessLog and ExceptionLog reporting under its own label.
    /// </summary>
    private void MakeArtifact_507(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int id;
      __reader.Read(out id);
      Log.Debug("Request({0}): MakeArtifact id={1}", __session.ID, id);
      writer.Write(1);
      try
      {
        UpMakeArtifactRet upMakeArtifactRet = this._handler.MakeArtifact((PokemonPlayer) __session.GetSession(), id);
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "制作神器", new
          {
            id = id
          }, upMakeArtifactRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(upMakeArtifactRet));
        Pokemon_ProtocolSerializeExtension.Write(writer, upMakeArtifactRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "制作神器", new object[1]
          {
            id
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.MakeArtifact", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Reads two arguments in a fixed order: an int id, then a List&lt;Item&gt;. The client must
    /// write them in that same order, or the list would be decoded from the wrong bytes.
    /// </summary>
    private void UpgradeArtifactLv_508(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int id;
      __reader.Read(out id);
      List<Item> items;
      __reader.Read<Item>(out items);
      Log.Debug("Request({0}): UpgradeArtifactLv id={1}, items={2}", __session.ID, id, Log.FormatObjectLazy(items));
      writer.Write(1);
      try
      {
        // items is forwarded exactly as decoded. This method makes no check on the list's count or
        // contents before calling the handler.
        UpMakeArtifactRet artifactRet = this._handler.UpgradeArtifactLv((PokemonPlayer) __session.GetSession(), id, items);
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "神器升级", new
          {
            id = id,
            items = items
          }, artifactRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(artifactRet));
        Pokemon_ProtocolSerializeExtension.Write(writer, artifactRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        // The object[2] keeps the order id, items, which matches the property order of the
        // anonymous object passed to SuccessLog on success.
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "神器升级", new object[2]
          {
            id,
            items
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.UpgradeArtifactLv", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Unlike UpgradeArtifactLv, it reads only the artifact id and no item list, but it returns the
    /// same UpMakeArtifactRet type.
    /// </summary>
    private void UpgradeArtifactStar_509(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int id;
      __reader.Read(out id);
      Log.Debug("Request({0}): UpgradeArtifactStar id={1}", __session.ID, id);
      writer.Write(1);
      try
      {
        UpMakeArtifactRet artifactRet = this._handler.UpgradeArtifactStar((PokemonPlayer) __session.GetSession(), id);
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "神器升星", new
          {
            id = id
          }, artifactRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(artifactRet));
        Pokemon_ProtocolSerializeExtension.Write(writer, artifactRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "神器升星", new object[1]
          {
            id
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.UpgradeArtifactStar", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Reuses UpMakeFurnitureRet as its reply type, so the client decodes the result with the same
    /// layout as the make and upgrade furniture replies.
    /// </summary>
    private void RecycleFurniture_510(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int id;
      __reader.Read(out id);
      Log.Debug("Request({0}): RecycleFurniture id={1}", __session.ID, id);
      writer.Write(1);
      try
      {
        UpMakeFurnitureRet furnitureRet = this._handler.RecycleFurniture((PokemonPlayer) __session.GetSession(), id);
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "家具回收", new
          {
            id = id
          }, furnitureRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(furnitureRet));
        Pokemon_ProtocolSerializeExtension.Write(writer, furnitureRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "家具回收", new object[1]
          {
            id
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.RecycleFurniture", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Reads pmId and then artifactId, both ints. Because the two have the same type, a client that
    /// swaps them is not caught here. For example, sending 7 then 3 yields pmId=7 and artifactId=3.
    /// </summary>
    private void EquipArtifact_511(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int pmId;
      __reader.Read(out pmId);
      int artifactId;
      __reader.Read(out artifactId);
      Log.Debug("Request({0}): EquipArtifact pmId={1}, artifactId={2}", __session.ID, pmId, artifactId);
      writer.Write(1);
      try
      {
        // The handler's bool becomes both the result handed to SuccessLog and the single-bool
        // payload written after the 0 status.
        bool flag = this._handler.EquipArtifact((PokemonPlayer) __session.GetSession(), pmId, artifactId);
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "装备神器", new
          {
            pmId = pmId,
            artifactId = artifactId
          }, flag);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, flag);
        writer.Write(flag);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "装备神器", new object[2]
          {
            pmId,
            artifactId
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.EquipArtifact", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Reads an int artifactId followed by a bool useItem, in that order, and returns the
    /// ArtifactInfoData produced by the handler.
    /// </summary>
    private void ResetArtifact_512(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int artifactId;
      __reader.Read(out artifactId);
      bool useItem;
      __reader.Read(out useItem);
      Log.Debug("Request({0}): ResetArtifact artifactId={1}, useItem={2}", __session.ID, artifactId, useItem);
      writer.Write(1);
      try
      {
        // useItem is forwarded untouched. Any difference between true and false is decided by
        // _handler.ResetArtifact, not here.
        ArtifactInfoData artifactInfoData = this._handler.ResetArtifact((PokemonPlayer) __session.GetSession(), artifactId, useItem);
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "神器重置", new
          {
            artifactId = artifactId,
            useItem = useItem
          }, artifactInfoData);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(artifactInfoData));
        Pokemon_ProtocolSerializeExtension.Write(writer, artifactInfoData);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        // Both arguments are passed in read order. useItem sits at index 1 of the object array as
        // a boxed bool.
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "神器重置", new object[2]
          {
            artifactId,
            useItem
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.ResetArtifact", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Reads one int id and returns an UpMakeArtifactRet, the same reply type as the make, level
    /// and star artifact requests.
    /// </summary>
    private void RecycleArtifact_513(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      int id;
      __reader.Read(out id);
      Log.Debug("Request({0}): RecycleArtifact id={1}", __session.ID, id);
      writer.Write(1);
      try
      {
        UpMakeArtifactRet artifactRet = this._handler.RecycleArtifact((PokemonPlayer) __session.GetSession(), id);
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "神器回收", new
          {
            id = id
          }, artifactRet);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(artifactRet));
        Pokemon_ProtocolSerializeExtension.Write(writer, artifactRet);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "神器回收", new object[1]
          {
            id
          }, ex);
      }
      PerfStatistic.AddItem("IGameService.RecycleArtifact", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Takes no arguments and replies with a List&lt;UpdateFollowLoveRet&gt; written through the
    /// generic list overload. It calls neither callback.
    /// </summary>
    private void UpdateFollowLove_520(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      Log.Debug("Request({0}): UpdateFollowLove ", __session.ID);
      writer.Write(1);
      try
      {
        List<UpdateFollowLoveRet> followLoveRetList = this._handler.UpdateFollowLove((PokemonPlayer) __session.GetSession());
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, Log.FormatObjectLazy(followLoveRetList));
        writer.Write<UpdateFollowLoveRet>((IList<UpdateFollowLoveRet>) followLoveRetList);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
      }
      PerfStatistic.AddItem("IGameService.UpdateFollowLove", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }

    /// <summary>
    /// Takes no arguments. The handler's bool is written as the payload, and both callbacks receive
    /// empty argument containers together with the fixed label.
    /// </summary>
    private void Unlockgrid_521(ISession __session, BinaryStreamReader __reader)
    {
      TimeCounter timeCounter = TimeCounter.BeginNew();
      BinaryStreamWriter writer = new BinaryStreamWriter();
      Log.Debug("Request({0}): Unlockgrid ", __session.ID);
      writer.Write(1);
      try
      {
        bool flag = this._handler.Unlockgrid((PokemonPlayer) __session.GetSession());
        var successLog = this.SuccessLog;
        if (successLog != null)
          successLog(__session.GetSession(), "孵蛋格子解锁", new
          {}, flag);
        writer.Write(0);
        Log.Debug("Reply({0}) {1}", __session.ID, flag);
        writer.Write(flag);
      }
      catch (ServiceException ex)
      {
        Log.Debug("\tRequest({0}) error:{1} message:{2}", __session.ID, ex.ErrCode, ex.Message);
        this.WriteErrorReply(writer, ex.ErrCode, ex.Message);
      }
      catch (Exception ex)
      {
        Log.Error("\tRequest({0}) internal error: {1}\n{2}", __session.ID, ex.Message, ex.StackTrace);
        this.WriteErrorReply(writer, -1, "generic service error.");
        var exceptionLog = this.ExceptionLog;
        if (exceptionLog != null)
          exceptionLog(__session.GetSession(), "孵蛋格子解锁", new object[0], ex);
      }
      // Nothing is read from __reader before the try here, so argument decoding cannot skip this
      // sample the way it can in the methods that read arguments.
      PerfStatistic.AddItem("IGameService.Unlockgrid", (int) timeCounter.End());
      __session.Connection.Write(writer.Buffer, writer.Position);
    }
  }
}
