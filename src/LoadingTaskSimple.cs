/// <summary>
/// Wraps a delegate as a loading task. Completion always reports 100 before the callback runs. With
/// no delegate, it completes at once.
/// </summary>
public class LoadingTaskSimple : LoadingTask {
	TaskDelegate _main_fn;
	CallbackVoid _prepare_fn;

	public LoadingTaskSimple(TaskDelegate main_fn, CallbackVoid prepare_fn = null) {
		_main_fn = main_fn;
		_prepare_fn = prepare_fn;
	}

	public void prepare() {
		if (_prepare_fn != null)
			_prepare_fn();
	}

	public void start(CallbackPercents percents, CallbackVoid callback) {
		if (_main_fn != null)
			_main_fn(percents, delegate {
				percents(100);
				callback();
			});
		else {
			percents(100);
			callback();
		}
	}

	/// <summary>
	/// Adapts a delegate that takes only a completion callback. Progress jumps straight to 100 when
	/// that callback runs.
	/// </summary>
	public static LoadingTaskSimple create(TaskSimpleDelegate simple) {
		return new LoadingTaskSimple(delegate(CallbackPercents percents, CallbackVoid callback) {
			simple(delegate {
				percents(100);
				callback();
			});
		});
	}
}
