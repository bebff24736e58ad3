/*
 * Runs mini-routes one after another, giving each a continuation that dequeues the next, and calls
 * the final callback, if any, when the queue is empty. A flag kept per step makes repeated
 * continuation calls from one route advance the queue only once. The queue is copied from the
 * list, so the list itself is not drained.
 */
using System.Collections.Generic;

public class MiniRouteRunner {
    public static void startMiniRoute(GameScene scene, MiniRouteParams args, List<MiniRoute> list, CallbackVoid callback) {
        var queue = new Queue<MiniRoute>(list);
        CallbackVoid nextTask = null;
        nextTask = delegate () {
            if (queue.Count > 0) {
                var nextRoute = queue.Dequeue();
                bool next_called = false;
                nextRoute(scene, args, () => {
                    if (!next_called) {
                        next_called = true;
                        nextTask();
                    }
                });
            } else if (callback != null) {
                callback();
            }
        };

        nextTask();
    }
}
