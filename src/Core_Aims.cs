/*
 * Schedules aim slot animations and records collected aims. Before each animation run,
 * hookBeforeAnimationStart resets the per-slot delays, hides finished slots and fills empty ones,
 * staggering each by AimDelay. onAimIsCollected lowers the matching task count and attaches a
 * fly-to-panel state to the detonation. init and then startGame must run first, because startGame
 * reads core to size the delay array and to set the point that aims fly toward.
 */
using System;
using System.Collections.Generic;

public class AimsTaskInfo {
    public int slotId;
    public AimPart aimPart;

    public AimsTaskInfo(int id, AimPart aimPart = null) {
        slotId = id;
        this.aimPart = aimPart;
    }
}

public class AimTaskCollected {
    public AimPart task;
    public int diff;

    public AimTaskCollected(AimPart task, int diff) {
        this.task = task;
        this.diff = diff;
    }
}

public class Core_Aims {
    public const int AimAppearTime = 600;
    public const int AimDisappearTime = 600;
    public const int AimDelay = 150;
    public const int FlyDuration_Base = 300;
    public const int FlyDuration_OneY = 100;

    ShuffleMatch3Core core;
    AimList tasks;

    /// <summary>
    /// Holds the next free start time per slot. A slot's hide and show run back to back on the same
    /// entry, so a show in a slot always waits for that slot's hide to end.
    /// </summary>
    int[] aimDelays;
    int delay_creation;
    int delay_destruction;
    bool aim_created;
    Point arrive_point;

    public Core_Aims() { }

    public void startGame() {
        tasks = core.game_status.tasks;
        aimDelays = new int[tasks.maxActive];
        // The arrive point sits in the middle column, one row past the table height; for example,
        // an 8 by 9 table gives (4, 10). A back modifier may remap it.
        arrive_point = new Point(core.algorithm.table.width / 2, core.algorithm.table.height + 1);
        if (core.algorithm.table.direction_backModifier != null) {
            arrive_point = new Point(core.algorithm.table.direction_backModifier(arrive_point));
        }
    }

    void clearDelays(int value) {
        for (int i = 0; i < aimDelays.Length; i++) {
            aimDelays[i] = value;
        }
        delay_destruction = 0;
        delay_creation = 0;
    }

    public void init(ShuffleMatch3Core core) { this.core = core; }

    void hideAimInSlot(int id) {
        tasks.removeFromSlot(id);

        // Each hide in one pass starts AimDelay later than the previous one. For example, with a
        // base delay of 100, the first hidden slot starts at 100 and the second at 250, and each
        // then reserves 600 more.
        aimDelays[id] += delay_destruction * AimDelay;
        delay_destruction++;

        int animation_start = aimDelays[id];
        aimDelays[id] += AimDisappearTime;
        var change = StateChange.createNoPoint(CoreStates.AimHide, AimDisappearTime, 0, 0, new AimsTaskInfo(id));
        core.algorithm.taskPlanner.addTasksWithDelayAsLastTimeframe(animation_start, new List<StateChange>() { change });
    }

    void assignNewAimIntoSlot(int id) {
        var part = tasks.assignNextPartIntoSlot(id);
        if (part != null) {
            aimDelays[id] += delay_creation * AimDelay;
            delay_creation++;

            int animation_start = aimDelays[id];
            aimDelays[id] += AimAppearTime;
            var change = StateChange.createNoPoint(CoreStates.AimShow, AimAppearTime, 0, 0, new AimsTaskInfo(id, part));
            core.algorithm.taskPlanner.addTasksWithDelayAsLastTimeframe(animation_start, new List<StateChange>() { change });
        }
    }

    void pepareHideFinishedAims() {
        if (tasks.multitask) {
            if (tasks.isFinished()) {
                // first slot should be removed only
                hideAimInSlot(0);
            }
        } else {
            var finished = tasks.getFinishedSlotsIds();

            //Пометить все выполненые цели как неактивные
            foreach (int id in finished) {
                hideAimInSlot(id);
            }
        }
    }

    void prepareShowNextAims() {
        if (tasks.multitask && aim_created) {
            return; // show multitask aim only once
        }

        //Раздать цели из очереди на пустые слоты без активных целей
        //Начать анимацию
        var emptySlots = tasks.getEmptySlotsIds();
        foreach (int id in emptySlots) {
            assignNewAimIntoSlot(id);
        }

        aim_created = true;
    }

    public void hookBeforeAnimationStart(int delay) {
        clearDelays(delay);

        pepareHideFinishedAims();
        prepareShowNextAims();
    }

    int getFlyDuration(Point p) {
        // Fly time grows with the larger axis distance to the arrive point. From (0, 0) to (4, 10)
        // it is 300 + 10 * 100 = 1300.
        Point diff = new Point(arrive_point.x - p.x, arrive_point.y - p.y);
        int max = Math.Max(Math.Abs(diff.x), Math.Abs(diff.y));
        return FlyDuration_Base + max * FlyDuration_OneY;
    }

    public void onAimIsCollected(int delay, FigureDetonation info, Point p, int task_id, int task_tag = 0) {
        //Сделать неактивным таск
        if (core.gameRunner.mainLevelFinished) { //if level is over, don't handle users input
            return;
        }

        // Multitask scans every part rather than only the active slots, and passes
        // scoreModeMultiplier as the change instead of -1.
        List<AimPart> listToScan = tasks.activeAims;
        if (tasks.multitask) {
            listToScan = tasks.aimParts;
        }

        foreach (AimPart aim in listToScan) {
            // Only the first unfinished part matching the task type is changed, and it must also
            // match the tag when one is given; tag 0 matches any part.
            if (aim != null && aim.taskType == task_id) {
                if (task_tag == 0 || task_tag == aim.taskTag) {
                    if (!aim.isFinished()) {
                        int diff = -1;
                        if (tasks.multitask) {
                            diff = aim.scoreModeMultiplier;
                        }
                        // The change is recorded immediately. The AimCollect state carries the
                        // same part and diff for the animation side.
                        core.game_status.changeTaskQuantity(aim.partId, diff, false);

                        var change = StateChange.create(CoreStates.AimCollect, p, getFlyDuration(p), delay, 0, new AimTaskCollected(aim, diff));
                        info.addAnimationAction(p, change);
                        break;
                    }
                }
            }
        }
    }
}
