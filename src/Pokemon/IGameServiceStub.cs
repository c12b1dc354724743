/*
 * Partial service stub holding an implementation handler and exposing success and exception log
 * events.
 */
namespace Pokemon
{
  using EasyGame;
  using Pokemon.Protocol;

  public partial class IGameServiceStub : StubBase
  {
    private IGameServiceImpl _handler;

    public event SuccessLogEvent SuccessLog;
    public event GenericExceptionLogEvent ExceptionLog;
  }
}
