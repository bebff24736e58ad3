/// <summary>
/// A loading step with a prepare method and a start method that reports progress and completion.
/// </summary>
public interface LoadingTask
{
    void prepare();

    void start(CallbackPercents percents, CallbackVoid callback);
}
